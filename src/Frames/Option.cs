namespace Frames
{
    internal enum Option
    {
        FirstOption = 0,
        SecondOption = 1
    }
}
