using UnityEngine;

using ProBuilder2.Common;

/**
 *	An example of how to use pb_Utility.Highlight() to find the nearest faces
 *	on a pb_Object.
 */
[RequireComponent(typeof(CapsuleCollider))]
public class HighlightNearestFace : MonoBehaviour
{

    pb_Object target;
    pb_Face nearest = null;
    public float travel = 50f;
    public float speed = .2f;

    void Start()
    {
        // Get a test object.
        target = pb_ShapeGenerator.PlaneGenerator(travel, travel, 25, 25, Axis.Up, false);

        target.SetFaceMaterial(target.faces, pb_Constant.DefaultMaterial);
        // The offset makes the plane span 0..travel on x and z, the same range the Perlin-driven
        // position below moves through.
        target.transform.position = new Vector3(travel * .5f, 0f, travel * .5f);
        target.ToMesh();
        target.Refresh();

        Camera.main.transform.position = new Vector3(25f, 40f, 0f);
        Camera.main.transform.localRotation = Quaternion.Euler(new Vector3(65f, 0f, 0f));
    }


    void Update()
    {
        var animation = Time.time * speed;
        // The +1 sample offset keeps x and z from following the same noise value.
        Vector3 pos = new Vector3(Mathf.PerlinNoise(animation, animation) * travel, 2f, Mathf.PerlinNoise(animation + 1, animation + 1) * travel);
        transform.position = pos;

        if (target == null)
        {
            Debug.LogWarning("Missing the ProBuilder Mesh target!");
            return;
        }

        // Face centres are computed from local vertex positions, so the mover's position is
        // brought into the target's local space first.
        Vector3 pos2 = target.transform.InverseTransformPoint(transform.position);


        // Reset last face's color
        if (nearest != null)
            target.SetFaceColor(nearest, Color.white);

        int len = target.faces.Length;

        // figure out which face points are closest to the collision point
        float dist = Mathf.Infinity;
        // Starting from faces[0] needs at least one face; the loop then replaces it with the
        // closest one.
        nearest = target.faces[0];

        for (int i = 0; i < len; i++)
        {
            var distance = Vector3.Distance(pos2, FaceCenter(target, target.faces[i]));

            if (distance < dist)
            {
                dist = distance;
                nearest = target.faces[i];
            }

        }

        target.SetFaceColor(nearest, Color.blue);

        // This class takes advantage of the fact that we know this object will only have one
        // fixed size submesh, and thus we only need to update the colors buffer.
        // Do not copy this method if you aren't sure the object submesh conforms to these
        // settings.
        target.RefreshColors();
    }

    /// <summary>
    /// Averages only the distinct vertices, so a corner shared by two triangles counts once. For
    /// example, a quad divides a sum of 4 positions by 4.
    /// </summary>
    Vector3 FaceCenter(pb_Object pb, pb_Face face)
    {
        Vector3[] v = pb.vertices;
        Vector3 math = Vector3.zero;

        foreach (int i in face.distinctIndices)
        {
            math.x += v[i].x;
            math.y += v[i].y;
            math.z += v[i].z;
        }

        int dif = face.distinctIndices.Length;

        math.x /= dif;
        math.y /= dif;
        math.z /= dif;

        return math;
    }
}
