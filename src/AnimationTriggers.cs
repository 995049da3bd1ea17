/*
 * Shows a four-line comment sequence through the Comments component each time the flag method is
 * invoked.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationTriggers : MonoBehaviour
{

    [SerializeField]
    private Comments comments;
    public void flag()
    {
        comments.displayComment(new List<string>
        {
            "You brought down the flag!", 
            "...", 
            "......", 
            "........."
        });
    }
}
