/*
 * On start, every SpriteRenderer on this object and its children switches to the greyScale shader.
 */
using UnityEngine;

public class GreyScaleTest : MonoBehaviour {

    public Shader greyScale;
    void Start()
    {
        SpriteRenderer[] renders = transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer render in renders)
        {
            render.GetComponent<SpriteRenderer>().material.shader = greyScale;
        }

    }
}
