/*
 * Shows one child animation object on an obstacle when a matching selection event names it. The
 * component subscribes its vault, climb and slide handlers to EventManager in OnEnable and removes
 * them in OnDisable. Each handler first checks the obstacle's type, then maps a known name to an
 * index into _animations. It hides every entry and activates the one at that index, while null or
 * unknown names leave the current state unchanged.
 */
using UnityEngine;

public class AnimationSelection : MonoBehaviour
{
    public ObstacleType type;
    /// <summary>
    /// Order matters: each handler's case position is the index shown, so a vault obstacle needs
    /// six entries (e.g. "KongVault" shows index 2), and climb and slide obstacles need two.
    /// </summary>
    public GameObject[] _animations;

    void OnEnable()
    {
        EventManager.OnVaultSelect += SelectVaultAnimation;
        EventManager.OnClimbSelect += SelectClimbAnimation;
        EventManager.OnSlideSelect += SelectSlideAnimation;
    }
    /// <summary>
    /// Removing the same handlers added in OnEnable stops a disabled object from reacting to later
    /// selection events.
    /// </summary>
    void OnDisable()
    {
        EventManager.OnVaultSelect -= SelectVaultAnimation;
        EventManager.OnClimbSelect -= SelectClimbAnimation;
        EventManager.OnSlideSelect -= SelectSlideAnimation;
    }

    private void SelectVaultAnimation(string animation)
    {
        // Every enabled instance receives all three events, so this guard limits the vault handler
        // to vault obstacles.
        if (type != ObstacleType.VAULT) return;

        if (animation == null) return;
        switch (animation)
        {
            case "Vault":
                // Hiding all entries first means the previously shown animation is turned off
                // before the chosen one is activated.
                foreach (var animtion in _animations) animtion.SetActive(false);
                _animations[0].SetActive(true);
                break;
            case "SpeedVault":
                foreach (var animtion in _animations) animtion.SetActive(false);
                _animations[1].SetActive(true);
                break;
            case "KongVault":
                foreach (var animtion in _animations) animtion.SetActive(false);
                _animations[2].SetActive(true);
                break;
            case "DashVault":
                foreach (var animtion in _animations) animtion.SetActive(false);
                _animations[3].SetActive(true);
                break;
            case "FrontFlipVault":
                foreach (var animtion in _animations) animtion.SetActive(false);
                _animations[4].SetActive(true);
                break;
            case "LongJumpVault":
                foreach (var animtion in _animations) animtion.SetActive(false);
                _animations[5].SetActive(true);
                break;
            default:
                break;
        }
    }
    private void SelectClimbAnimation(string animation)
    {
        // Only ShortClimb obstacles react to climb selections.
        if (type != ObstacleType.ShortClimb) return;
        if (animation == null) return;
        switch (animation)
        {
            case "ShortClimb":
                foreach (var animtion in _animations) animtion.SetActive(false);
                _animations[0].SetActive(true);
                break;
            case "CatClimb":
                foreach (var animtion in _animations) animtion.SetActive(false);
                _animations[1].SetActive(true);
                break;
            default:
                break;
        }
    }
    private void SelectSlideAnimation(string animation)
    {
        // Only SLIDE obstacles react to slide selections.
        if (type != ObstacleType.SLIDE) return;
        if (animation == null) return;
        switch (animation)
        {
            case "ShortSlide":
                foreach (var animtion in _animations) animtion.SetActive(false);
                _animations[0].SetActive(true);
                break;
            case "LongSlide":
                foreach (var animtion in _animations) animtion.SetActive(false);
                _animations[1].SetActive(true);
                break;
            default:
                break;
        }
    }
    private void SelectHangingAnimation(string animation)
    {
        if (animation == null) return;
        switch (animation)
        {
            case "ShortSlide":
                foreach (var animtion in _animations) animtion.SetActive(false);
                _animations[0].SetActive(true);
                break;
            case "LongSlide":
                foreach (var animtion in _animations) animtion.SetActive(false);
                _animations[1].SetActive(true);
                break;
            default:
                break;
        }
    }
}
