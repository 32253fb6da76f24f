namespace PresTacho.Models
{
    /// <summary>
    /// State shared by the start screen and the diagnostics screen.
    /// </summary>
    public class NavigationState
    {
    }
}
