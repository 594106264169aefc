using UnityEngine;

public class Analytics_Handler : MonoBehaviour
{
    public static Analytics_Handler Instance;

    [Space(10)]
    public MyIntEvent m_MyEvents;

    // Use this for initialization
    void Awake()
    {
        // Each new instance replaces Instance, and DontDestroyOnLoad keeps it across scene loads.
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
    }

    public void Analytic_Type(string value)
    {
        // Empty input only prints a notice; logging still runs.
        if (value == string.Empty)
        {
            print("Enter value to split....");
        }
        Debug.Log("Analytic:  " + value + "   " + Application.loadedLevelName + "    " + Application.loadedLevel);
    }
}
