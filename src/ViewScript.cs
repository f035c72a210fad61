/*
 * Shows the object's renderer only while its Animation is playing, checked every frame.
 */
using UnityEngine;

public class ViewScript : MonoBehaviour
{
    void Awake()
    {
    }

    void View(int iRender)
    {
    }

    void Update()
    {
        if (this.animation.isPlaying == true)
        {
            renderer.enabled = true;
        }
        else
        {
            renderer.enabled = false;
        }
    }
}
