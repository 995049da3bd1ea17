/*
 * On contact with a Player-tagged object, freezes game time and waits one real second. It then
 * fades a black UI Image to opaque, moves the player and camera to a target, and fades back. Each
 * coroutine starts the next, so the steps run in order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Teleporter : MonoBehaviour
{
    [SerializeField]
    private Transform location;
    [SerializeField]
    private GameObject black;
    [SerializeField]
    private GameObject camera;

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            Debug.Log("Collide!");

            StartCoroutine(TpPlayer(col.gameObject));
        }
    }
    private IEnumerator TpPlayer(GameObject player)
    {
        Debug.Log("Teleport!");

        // With timeScale at 0, scaled time stops, so the wait below has to use real time.
        Time.timeScale = 0f;

        yield return new WaitForSecondsRealtime(1f);

        StartCoroutine(FadeOut(player));


    }

    private IEnumerator FadeOut(GameObject player)
    {
        // Alpha rises by 0.05 each rendered frame, about 20 frames in all; yield return null still
        // resumes while timeScale is 0.
        for(float f = 0f; f < 1f; f += 0.05f)
        {
            Debug.Log(f.ToString());
            Color c = black.GetComponent<Image>().color;
            c.a = f;
            black.GetComponent<Image>().color = c;

            yield return null;
        }

        Time.timeScale = 1f;

        player.transform.position = location.position;
        // The camera is kept 1.88 units above the player and at z -10, in front of the 2D scene.
        camera.transform.position = player.transform.position + new Vector3(0f,1.88f,-10f);

        StartCoroutine(FadeIn());
    }

    private IEnumerator FadeIn()
    {
        for(float f = 1f; f > 0f; f -= 0.05f)
        {
            Debug.Log(f.ToString());
            Color c = black.GetComponent<Image>().color;
            c.a = f;
            black.GetComponent<Image>().color = c;

            yield return null;
        }
    }
}
