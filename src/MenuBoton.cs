using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuBoton : MonoBehaviour
{
    [SerializeField]
    private bool exit;
    [SerializeField]
    private bool changescene;
    [SerializeField]
    private bool pause;
    [SerializeField]
    private string scene;
    [SerializeField]
    private AudioClip clip1;
    private bool pausing;
    // Start is called before the first frame update
    void Start()
    {
        if (Time.timeScale == 0)
        {
            pausing = true;
        }
        else
        {
            pausing = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnClick()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(clip1);
        // changescene takes priority over exit, and exit over pause, which stops the game
        // (timeScale 0) or resumes it. Application.Quit does nothing in the Editor.
        if (changescene)
        {
            
            // The scene name must be in the build settings to load.
            SceneManager.LoadScene(scene);

       
        }

        else if (exit)
        {
            Application.Quit();
        }

        else if (pause)
        {
            pausing = !pausing;
            Time.timeScale = pausing ? 0 : 1;
        }

   
        
    }
}
