/// <summary>
/// Declares one Take action for objects that can be picked up.
/// </summary>
public interface ITakable
{
    void Take();
}
