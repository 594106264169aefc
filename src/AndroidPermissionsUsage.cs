using UnityEngine;
using UnityEngine.Android;

/// <summary>
/// Asks the player for the permissions the ad channel uses, once each, before the ad plugin starts.
/// </summary>
public class AndroidPermissionsUsage : MonoBehaviour
{
    public static AndroidPermissionsUsage Instance;

    // The channel reads the phone state and writes its cache to external storage.
    private string[] permissions = new string[] { "android.permission.READ_PHONE_STATE", Permission.ExternalStorageWrite };

    void Awake()
    {
        Instance = this;
    }

    public void InitiatePermissionsUsage()
    {
        for (int i = 0; i < permissions.Length; i++)
        {
            if (!Permission.HasUserAuthorizedPermission(permissions[i]))
            {
                Permission.RequestUserPermission(permissions[i]);
            }
        }
    }
}
