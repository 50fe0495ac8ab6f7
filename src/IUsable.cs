/// <summary>
/// Marks an object that can be highlighted and then used; ITakable and IClickable say how.
/// </summary>
public interface IUsable
{
}
