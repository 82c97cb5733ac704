using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws the standing as a line chart on its LineRenderer: one point a day, the day across and the
/// standing up.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class GraphMaker : MonoBehaviour
{
    public static GraphMaker Instance;

    void Awake()
    {
        Instance = this;
    }

    public void DrawGraph(List<int> scores)
    {
        LineRenderer line = GetComponent<LineRenderer>();
        line.positionCount = scores.Count;
        for (int i = 0; i < scores.Count; i++)
        {
            line.SetPosition(i, new Vector3(i, scores[i], 0f));
        }
    }
}
