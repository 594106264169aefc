/// <summary>
/// The kinds of Climbable scenery; Abilities and Climbable branch on it.
/// </summary>
public enum ClimbableType
{
    Wall,
    ShortClimb,
    Pipe,
    Balance,
    LongClimb
}
