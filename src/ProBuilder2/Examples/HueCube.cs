/*
 * Builds a cube and gives each group of shared vertex positions its own fully saturated hue,
 * spread evenly around the colour wheel.
 */
using UnityEngine;
using ProBuilder2.Common;

namespace ProBuilder2.Examples
{
	/**
	 *	Use $ProBuilder API to set every face on a cube to a different color.
	 */
	public class HueCube : MonoBehaviour
	{
		pb_Object pb;

		void Start()
		{
			pb = pb_ShapeGenerator.CubeGenerator(Vector3.one);
			// Each shared-index group lists the vertex indices that sit at one position, so
			// colouring per group gives every corner a single colour across the faces that meet
			// there.
			int unique = pb.sharedIndices.Length;
			Color[] palette = new Color[unique];

			// Hues are i/unique of a full turn; with 8 groups they are 0, 45, 90 and so on up to
			// 315, never reaching 360.
			for(int i = 0; i < unique; i++)
				palette[i] = HSVtoRGB( (float)i/unique * 360f, 1f, 1f );

			Color[] c = pb.colors;
			
			for(int i = 0; i < pb.sharedIndices.Length; i++)
				foreach(int n in pb.sharedIndices[i].array)
					c[n] = palette[i];

			// The edited array is handed back with SetColors before Refresh, so the colour changes
			// are applied to the mesh.
			pb.SetColors(c);
			pb.Refresh();
		}	

		// http://www.wired.com/2015/05/math-hue-see/
		static Color HSVtoRGB(float h, float s, float v)
		{
			if(s == 0)
				return new Color(v, v, v, 1f);

			h /= 60f;
			
			float r, g, b, p, q, t;

			// The sector index picks which channel rises or falls; h = 90 gives 1.5, so i = 1 and
			// fraction = 0.5, which makes q = 0.5 and yields r = 0.5, g = 1, b = 0.
			int i = (int)Mathf.Floor(h);
			float fraction = h - i;
			
			p = v * (1f - s);
			q = v * (1f - s * fraction);
			t = v * (1f - s * (1f - fraction));

			switch(i)
			{
				case 0:
					r = v;
					g = t;
					b = p;
					break;

				case 1:
					r = q;
					g = v;
					b = p;
					break;

				case 2:
					r = p;
					g = v;
					b = t;
					break;

				case 3:
					r = p;
					g = q;
					b = v;
					break;

				case 4:
					r = t;
					g = p;
					b = v;
					break;
				
				// Covers sector 5, and also any h of 360 or above.
				default:
					r = v;
					g = p;
					b = q;
					break;
				
			}
			
			return new Color(r, g, b, 1f);
		}
	}
}
