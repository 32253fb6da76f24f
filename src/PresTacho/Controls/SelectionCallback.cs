namespace PresTacho.Controls
{
    /// <summary>
    /// Called with the server's session limit when it refuses a further session.
    /// </summary>
    internal delegate void SelectionCallback(int value);
}
