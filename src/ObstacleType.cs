/// <summary>
/// Which selection event an AnimationSelection answers: vault, short climb or slide choices.
/// </summary>
public enum ObstacleType
{
    VAULT,
    ShortClimb,
    SLIDE
}
