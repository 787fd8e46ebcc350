using UnityEngine;
using UnityEngine.UI;

 
/// <summary>
/// Holds inspector references to an image and a text only; it has no behaviour.
/// </summary>
public class HidePanelIngame : MonoBehaviour
{
    public Image img;
    public Text txt;

    
    // Start is called before the first frame update
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
