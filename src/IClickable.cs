/// <summary>
/// Declares one Click action for objects that respond to clicks.
/// </summary>
public interface IClickable
{
    void Click();
}
