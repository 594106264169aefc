using UnityEngine;
using UnityEngine.UI;

public class EnableButtonAnimation : MonoBehaviour
{

    private Animator anim;
    private Button thisButton;
    // Start is called before the first frame update
    void Start()
    {

        anim = GetComponent<Animator>();
        thisButton = GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {

        // Checked every frame, so animation starts or stops whenever the button's interactable
        // state changes.
        if (thisButton.interactable == true)
        {
            anim.enabled = true;
        }
        else{
            anim.enabled = false;
        }
        
    }
}
