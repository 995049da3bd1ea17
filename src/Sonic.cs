using UnityEngine;
using UnityEngine.SceneManagement;

public class Sonic : MonoBehaviour
{
    public AudioSource source;
    public AudioClip clip;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

      /// <summary>
      /// Fires on any collision, with no tag check. Play restarts the clip if it is already
      /// playing.
      /// </summary>
      private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("TOTO");
        source.clip = clip;
        source.Play();
    }

}
