/*
 * Shows a list of text pages on a 3D text mesh, word-wrapped to a fixed width, and lets the player
 * page through them with the A/D keys or the horizontal axis. SetText(list, index) stores the
 * pages and renders one; Update moves TextIndex and re-renders, then shows each arrow object only
 * when a page lies that way. ClearClipBoard drops the pages, which stops paging.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class ClipBoardScript : MonoBehaviour {

    public GameObject ArrowLeft;
    public GameObject ArrowRight;
    public List<string> Text;
    public int TextIndex = 0;

    public Renderer TextRenderer;
    float lastInputValue;

    public void SetText(string text)
    {
        TextMesh textMesh = transform.GetComponentInChildren<TextMesh>();
        string lastEntireText = String.Empty;
        textMesh.text = String.Empty;
        float maxLength = 0.16f;
        // Wraps by appending words one at a time and measuring the rendered width; extents.x is
        // half the text width, so a line breaks once that half exceeds 0.16 units.
        string[] words = text.Split(' ');
        string currentText = String.Empty;
        for (int i = 0; i < words.Length; i++)
        {
            textMesh.text += words[i] + " ";
            currentText += words[i] + " ";
            float length = TextRenderer.bounds.extents.x;
            if (length > maxLength)
            {
                textMesh.text = lastEntireText.TrimEnd() + Environment.NewLine + words[i] + " ";
                currentText = lastEntireText.TrimEnd() + Environment.NewLine + words[i] + " ";
                // textMesh holds only the line being measured while currentText builds the full
                // result, and emptying the mesh restarts measuring with the following word.
                // Example: if "alpha beta gamma " is too wide, currentText becomes "alpha beta", a
                // newline and "gamma ".
                textMesh.text = String.Empty;
            }
            lastEntireText = currentText;
        }
        textMesh.text = currentText;
    }

        public void SetText(List<string> text, int raport = 0)
    {
        Text = text;
        // raport must be a valid index into the list, otherwise the indexer throws.
        var selectedString = Text[raport];
        TextMesh textMesh = transform.GetComponentInChildren<TextMesh>();
        string lastEntireText = String.Empty;
        textMesh.text = String.Empty;
        float maxLength = 0.16f;
        string[] words = selectedString.Split(' ');
        string currentText = String.Empty;
        for (int i = 0; i < words.Length; i++)
        {
            textMesh.text += words[i] + " ";
            currentText += words[i] + " ";
            float length = TextRenderer.bounds.extents.x;
            if (length > maxLength)
            {
                textMesh.text = lastEntireText.TrimEnd() + Environment.NewLine + words[i] + " ";
                currentText = lastEntireText.TrimEnd() + Environment.NewLine + words[i] + " ";
                textMesh.text = String.Empty;
            }
            lastEntireText = currentText;
        }
        textMesh.text = currentText;

    }

    // Use this for initialization
    void Start () {
	    if(ArrowLeft != null)
        {
            ArrowLeft.SetActive(false);
        }
        if (ArrowRight != null)
        {
            ArrowRight.SetActive(false);
        }

    }
	
	// Update is called once per frame
	void Update () {
        if(Text == null || Text.Count < 1)
        {
            return;
        }
        float inputValue = Input.GetAxis("Horizontal");
        float lastValue = lastInputValue;
        lastInputValue = inputValue;
        // The stick turns one page as it crosses 0.25, as a key turns one per press.
        if (Input.GetKeyDown(KeyCode.D) || (inputValue > 0.25f && lastValue <= 0.25f)) 
        {
            if (TextIndex == Text.Count - 1)
            {
                // Returning at the last page also skips the arrow update below for that frame.
                return;
            }
            TextIndex++;
            SetText(Text, TextIndex);
        }
        if (Input.GetKeyDown(KeyCode.A) || (inputValue < -0.25f && lastValue >= -0.25f)) 
        {
            if (TextIndex == 0)
            {
                return;
            }
            TextIndex--;
            SetText(Text, TextIndex);
        }
        // With three pages and TextIndex 1, both arrows show; at 2 only the left one does.
        if (TextIndex < Text.Count - 1)
        {
            ArrowRight.SetActive(true);
        }
        else
        {
            ArrowRight.SetActive(false);
        }
        if (TextIndex >0 )
        {
            ArrowLeft.SetActive(true);
        }
        else
        {
            ArrowLeft.SetActive(false);
        }
    }
    public void ClearClipBoard()
    {
        // With Text null, Update returns at its first check, so input no longer turns pages; the
        // mesh keeps its last text.
        Text = null;
        TextIndex = 0;
        ArrowRight.SetActive(false);
        ArrowLeft.SetActive(false);
    }
}
