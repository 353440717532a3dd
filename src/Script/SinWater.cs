/*
 * Animates a water mesh and scrolls its texture every frame.
 */
using UnityEngine;

public class SinWater : MonoBehaviour {
    Mesh mesh;
    Material mat;

    public Vector2 range = new Vector2(0.1f, 1f);
    public float speed = 1f;
    public float maxY = 0.5f;
    public float offXMax = 0.1f;
    public float offYMax = 0.1f;
    public float offXSpeed = 0.1f;
    public float offYSpeed = 0.1f;

    void Start () {
        mesh = GetComponent<MeshFilter>().mesh;
        mat = GetComponent<Renderer>().material;
    }

    void Update () {
        Vector3[] vertices = mesh.vertices;

        for(int i = 0; i < vertices.Length; i ++) {
            // Every vertex gets the same height, and negating the even indexes makes neighbours
            // move in opposite directions. Example: with maxY 0.5 and a sine of 1, odd vertices
            // sit at 0.5 and even ones at -0.5.
            vertices[i].y = Mathf.Sin(Time.time * speed) * maxY;
            if(i % 2 == 0)
                vertices[i].y *= -1;
        }

        mesh.vertices = vertices;

        Vector2 offset = mat.GetTextureOffset("_MainTex");
        // The main texture offset drifts on two independent sine waves.
        offset.x = Mathf.Sin(Time.time * offXSpeed) * offXMax;
        offset.y = Mathf.Sin(Time.time * offYSpeed) * offYMax;
        mat.SetTextureOffset("_MainTex", offset);
    }
}
