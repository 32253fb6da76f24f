/*
 * Describes one field of a byte buffer: its start offset, its byte length and a display label, all
 * fixed at construction.
 */
using System;

namespace Almero.Internal
{
    class FieldLocation
    {
        public readonly Int32 Offset;
        public readonly Int32 Length;
        public readonly String Label;

        internal FieldLocation(Int32 offset, Int32 length, String label)
        {
            Offset = offset;
            Length = length;
            Label = label;
        }
    }
}
