using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's health and its bar; the revive raises it and a failure locks its button.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
    public static PlayerHealth Instance;

    public float health;
    public Image healthBar;
    public Button HealthBtn;

    void Awake()
    {
        Instance = this;
    }
}
