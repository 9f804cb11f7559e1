/*
 * Each frame, writes this object's material outline width, scaled by the main camera's
 * orthographic size, and its outline colour.
 */
using UnityEngine;

public class OrthgralOutline : MonoBehaviour
{
    Material materialRef;
    public Color outline_color = Color.green;
    public float outline_size = 0.2f;

    // Use this for initialization
    void Start()
    {
        // Renderer.material returns this renderer's own material instance, so the outline changes
        // stay on this object.
        materialRef = gameObject.GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: orthographicSize 5 and outline_size 0.2 give an outline width of 1.0.
        float size = Camera.main.orthographicSize * outline_size;
        materialRef.SetFloat("_Outline", size);
        materialRef.SetColor("_OutlineColor", outline_color);
    }
}
