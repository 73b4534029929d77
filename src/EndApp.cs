using UnityEngine;

public class EndApp : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    public void QuitAPP()
    {
        // Has no effect in the editor.
        Application.Quit();
    }
}
