/*
 * Names two timestamp units: seconds as 0, milliseconds as 1.
 */
namespace Frames
{
    internal enum TimestampFormat
    {
        Seconds = 0,
        Milliseconds = 1
    }
}
