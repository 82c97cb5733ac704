// Stand-in for the outline-effect asset's Outline component: drawing the outline is a renderer's work and
// is not rebuilt; here the outline is only on or off, through enabled.
public class Outline : UnityEngine.MonoBehaviour { }
