/*
 * Maps a Version to its entry count and frame size. Basic gets 19 entries and a frame size of 53.
 * Every other value gets the extended numbers, 25 and 62.
 */
using System;

namespace Almero.DSRC.NCore.RTM
{
    public static class VersionExtensions
    {
        public static int EntryNumber(this Version version)
        {
            // Any value other than Basic, including an undefined enum value, falls through to the
            // extended numbers.
            return version == Version.Basic ? BASIC_ENTRY_NUMBER : EXTENDED_ENTRY_NUMBER;
        }

        public static int FrameSize(this Version version)
        {
            return version == Version.Basic ? BASIC_FRAME_SIZE : EXTENDED_FRAME_SIZE;
        }

        public const int BASIC_ENTRY_NUMBER = 19;
        public const int BASIC_FRAME_SIZE = 53;
        public const int EXTENDED_ENTRY_NUMBER = 25;
        public const int EXTENDED_FRAME_SIZE = 62;
    }
}
