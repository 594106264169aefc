using UnityEngine;

public class Analytics_Handler : MonoBehaviour
{
    public static Analytics_Handler Instance;

    [Space(10)]
    public MyIntEvent m_MyEvents;

    // Use this for initialization
    void Awake()
    {
        // The first handler becomes Instance, and a copy loaded with a later scene destroys its
        // own GameObject.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        if (Instance != this)
        {
            Destroy(gameObject);
        }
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
