/*
 * Holds one fixed table of masked UTF-8 bytes and serves 107 strings from it, each decoded on its
 * first request and kept for later calls. The static constructor builds the byte table and unmasks
 * it in place before any member can run, so every later decode reads plain bytes. Each GetStringN
 * getter checks its own cache slot and, when that slot is null, calls Decode with a fixed slot,
 * byte offset and byte length. Decode turns that slice into a string and stores it in the slot.
 * The slices follow one another with no gaps, since each offset is the previous offset plus the
 * previous length.
 */
using System.Collections.Concurrent;
using System.Dynamic;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Frames;

namespace Strings
{
    /// <summary>
    /// All state lives in the two static arrays below, so the getters need no instance.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class StringTable
    {
        /// <summary>
        /// Starts as the masked table set in the static constructor and is unmasked in place right
        /// after that. From then on it holds the raw UTF-8 bytes that Decode slices. Every getter
        /// reads from this one array, so writing to it would change what any later first-time
        /// decode returns.
        /// </summary>
        internal static byte[] EncodedBytes;

        /// <summary>
        /// One slot per getter, indexed 0 to 106 to match the GetStringN number. A null slot means
        /// the string has not been decoded yet. Once a slot is filled, its getter returns the
        /// stored string without touching EncodedBytes again.
        /// </summary>
        internal static string[] StringCache;

        /// <summary>
        /// Reads length bytes starting at offset as UTF-8 and stores the result in slot index
        /// before returning it. The length counts bytes, so a slice holding multi-byte characters
        /// yields a shorter string. If a slice ran past the end of EncodedBytes, GetString would
        /// throw before the slot is written, leaving it null. Example: Decode(1, 29, 39) reads
        /// bytes 29 to 67 into slot 1.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            string value = System.Text.Encoding.UTF8.GetString(EncodedBytes, offset, length);
            // Filling the slot is what makes the getter's ?? check skip this method on later
            // calls. No lock is taken, so two first calls at once may both decode and both write
            // the same slot.
            StringCache[index] = value;
            return value;
        }

        /// <summary>
        /// The runtime runs this once, before the first access to any static member, which is why
        /// Decode can rely on the table already being unmasked.
        /// </summary>
        static StringTable()
        {
            // 107 slots, one for each getter from GetString0 to GetString106; all of them start
            // null.
            StringCache = new string[107];
            EncodedBytes = new byte[] { 233, 196, 204, 204, 142, 223, 205, 202, 199, 131, 144, 217, 221, 151, 158, 253, 136, 198, 152, 215, 209, 203, 156, 216, 202, 218, 195, 197, 197, 254, 231, 250, 165, 194, 205, 202, 174, 183, 180, 184, 187, 174, 177, 161, 202, 230, 240, 236, 244, 182, 169, 185, 201, 250, 239, 233, 247, 225, 254, 177, 211, 226, 230, 250, 154, 142, 137, 135, 167, 188, 163, 194, 171, 166, 163, 193, 222, 223, 209, 220, 215, 201, 216, 181, 159, 139, 149, 147, 223, 193, 208, 178, 147, 153, 128, 135, 171, 167, 232, 140, 187, 189, 163, 189, 167, 162, 174, 136, 149, 136, 235, 140, 159, 152, 248, 225, 230, 234, 229, 240, 225, 243, 156, 176, 162, 190, 186, 248, 25, 11, 123, 70, 91, 91, 68, 13, 103, 86, 82, 78, 86, 66, 69, 75, 115, 104, 119, 22, 119, 122, 127, 29, 10, 11, 5, 8, 27, 2, 20, 121, 107, 127, 97, 103, 46, 32, 44, 78, 123, 113, 105, 109, 106, 110, 103, 76, 73, 84, 55, 80, 91, 92, 60, 37, 42, 38, 41, 60, 33, 55, 88, 116, 30, 2, 6, 73, 65, 79, 43, 31, 7, 6, 11, 40, 53, 40, 75, 44, 63, 56, 88, 65, 70, 74, 69, 80, 75, 83, 60, 16, 2, 30, 26, 88, 127, 107, 28, 60, 60, 36, 37, 62, 42, 10, 19, 14, 105, 14, 1, 6, 122, 99, 96, 108, 103, 114, 109, 110, 114, 31, 49, 37, 63, 57, 121, 98, 138, 233, 201, 197, 218, 198, 207, 141, 240, 202, 205, 232, 245, 232, 139, 236, 255, 248, 152, 129, 134, 138, 133, 144, 131, 134, 144, 253, 215, 195, 221, 219, 167, 178, 168, 192, 221, 192, 163, 196, 199, 192, 160, 185, 190, 178, 189, 168, 171, 173, 184, 213, 255, 235, 245, 243, 191, 162, 160, 177, 197, 248, 225, 225, 130, 203, 173, 136, 157, 155, 137, 159, 140, 195, 165, 148, 148, 136, 148, 128, 155, 149, 179, 182, 183, 199, 209, 175, 210, 191, 145, 133, 159, 153, 212, 218, 234, 136, 177, 187, 167, 163, 160, 164, 161, 227, 139, 142, 143, 255, 233, 144, 250, 151, 185, 173, 183, 177, 252, 242, 242, 144, 169, 163, 191, 187, 184, 188, 73, 101, 100, 22, 107, 106, 107, 127, 29, 111, 105, 105, 115, 24, 118, 112, 26, 27, 123, 86, 80, 81, 89, 94, 70, 92, 66, 101, 79, 71, 81, 123, 107, 102, 109, 41, 46, 47, 79, 98, 108, 109, 101, 98, 114, 104, 118, 65, 123, 111, 121, 57, 76, 76, 89, 66, 86, 64, 66, 82, 73, 69, 68, 67, 46, 36, 55, 45, 61, 61, 47, 50, 48, 51, 37, 39, 45, 40, 42, 58, 62, 40, 42, 58, 33, 45, 44, 76, 75, 65, 94, 64, 64, 79, 90, 69, 100, 122, 120, 121, 47, 46, 118, 47, 32, 121, 35, 34, 124, 35, 32, 127, 63, 61, 98, 105, 110, 55, 63, 52, 98, 98, 98, 98, 98, 98, 98, 1, 239, 224, 251, 230, 224, 255, 233, 255, 228, 230, 227, 245, 134, 227, 246, 236, 236, 254, 234, 250, 255, 235, 217, 201, 218, 131, 243, 222, 216, 217, 209, 214, 254, 228, 250, 202, 225, 225, 234, 228, 229, 240, 161, 188, 232, 242, 232, 233, 217, 244, 246, 247, 251, 252, 232, 242, 224, 208, 255, 255, 240, 254, 243, 230, 196, 168, 135, 135, 128, 138, 143, 153, 141, 145, 180, 152, 150, 130, 170, 132, 151, 158, 187, 150, 144, 145, 153, 158, 134, 156, 130, 178, 153, 153, 146, 156, 173, 184, 230, 138, 161, 161, 162, 168, 161, 183, 175, 179, 130, 166, 176, 164, 153, 180, 182, 183, 187, 188, 168, 178, 160, 144, 191, 191, 176, 190, 179, 166, 23, 22, 70, 92, 66, 67, 126, 72, 67, 71, 69, 83, 101, 72, 74, 67, 83, 92, 25, 4, 80, 74, 80, 81, 96, 86, 81, 85, 83, 69, 119, 90, 100, 109, 97, 110, 32, 110, 111, 121, 107, 117, 101, 83, 99, 102, 96, 96, 104, 88, 119, 119, 120, 118, 123, 32, 47, 125, 101, 125, 122, 90, 117, 123, 11, 12, 13, 27, 45, 0, 2, 11, 11, 4, 65, 92, 8, 18, 8, 9, 41, 21, 25, 9, 13, 23, 19, 9, 49, 28, 30, 23, 31, 16, 73, 72, 36, 62, 36, 37, 7, 33, 56, 40, 48, 37, 33, 34, 35, 4, 43, 43, 60, 50, 63, 120, 99, 49, 41, 49, 62, 26, 62, 37, 51, 37, 50, 52, 201, 206, 235, 198, 192, 201, 197, 202, 140, 211, 210, 206, 210, 200, 199, 202, 214, 200, 152, 240, 208, 203, 217, 207, 212, 210, 211, 212, 245, 216, 218, 211, 227, 236, 181, 180, 224, 250, 224, 225, 193, 236, 238, 239, 227, 228, 240, 234, 232, 216, 247, 247, 248, 246, 251, 238, 209, 251, 241, 255, 241, 242, 217, 244, 132, 138, 143, 140, 156, 172, 131, 131, 132, 138, 135, 162, 142, 134, 138, 130, 159, 193, 216, 181, 145, 152, 191, 146, 156, 149, 153, 150, 181, 159, 149, 155, 173, 174, 155, 172, 188, 185, 165, 174, 167, 138, 174, 181, 163, 181, 162, 164, 185, 190, 155, 182, 176, 185, 181, 186, 145, 187, 177, 191, 177, 178, 134, 176, 75, 79, 77, 91, 109, 64, 66, 75, 75, 68, 99, 73, 71, 73, 67, 64, 115, 85, 76, 92, 76, 89, 93, 94, 87, 112, 95, 95, 80, 94, 83, 118, 98, 106, 102, 110, 107, 70, 104, 104, 108, 119, 121, 103, 111, 100, 101, 113, 115, 116, 118, 90, 113, 113, 122, 116, 117, 80, 120, 112, 120, 112, 113, 70, 15, 31, 72, 10, 1, 1, 10, 4, 5, 67, 35, 9, 7, 9, 3, 0, 25, 20, 22, 31, 23, 24, 47, 28, 4, 22, 80, 20, 4, 5, 27, 7, 112, 107, 24, 59, 33, 44, 41, 62, 49, 0, 40, 32, 40, 32, 33, 21, 40, 52, 59, 60, 45, 44, 124, 60, 52, 39, 53, 35, 21, 63, 53, 59, 205, 206, 153, 153, 128, 159, 130, 156, 144, 144, 142, 144, 148, 136, 150, 145, 139, 139, 150, 137, 144, 141, 136, 140, 156, 129, 132, 128, 213, 216, 218, 193, 239, 243, 252, 192, 224, 249, 237, 225, 235, 231, 160, 236, 227, 244, 247, 228, 253, 254, 209, 247, 232, 254, 240, 244, 246, 179, 224, 227, 249, 227, 251, 246, 133, 135, 161, 135, 152, 142, 128, 132, 134, 195, 131, 142, 139, 138, 133, 139, 158, 163, 204, 161, 198, 172, 153, 142, 129, 154, 159, 159, 214, 146, 140, 133, 163, 185, 173, 173, 238, 198, 153, 190, 167, 177, 224, 162, 169, 178, 170, 177, 224, 251, 136, 171, 177, 188, 185, 185, 167, 161, 181, 241, 161, 182, 167, 245, 75, 71, 90, 76, 79, 75, 85, 13, 81, 87, 65, 83, 82, 66, 64, 5, 91, 85, 92, 25, 80, 80, 72, 29, 65, 71, 95, 65, 70, 82, 80, 98, 98, 110, 102, 41, 122, 103, 121, 96, 96, 109, 97, 104, 106, 39, 109, 118, 58, 111, 106, 108, 123, 51, 60, 77, 123, 112, 100, 100, 100, 114, 71, 112, 24, 2, 9, 5, 7, 21, 9, 31, 66, 0, 1, 15, 8, 8, 16, 69, 24, 30, 88, 23, 11, 19, 16, 80, 66, 32, 21, 2, 5, 30, 27, 27, 106, 25, 33, 45, 43, 6, 40, 109, 39, 49, 50, 46, 52, 125, 100, 4, 47, 47, 48, 60, 48, 43, 53, 62, 51, 39, 53, 3, 51, 36, 36, 58, 196, 216, 205, 220, 221, 202, 222, 141, 203, 205, 196, 196, 222, 135, 153, 133, 154, 155, 152, 235, 234, 242, 248, 220, 198, 210, 227, 212, 196, 193, 209, 199, 223, 248, 237, 251, 194, 230, 255, 249, 172, 202, 238, 242, 242, 230, 234, 230, 255, 181, 219, 246, 235, 241, 232, 160, 209, 255, 245, 240, 228, 183, 231, 240, 153, 152, 129, 134, 128, 207, 130, 136, 149, 195, 131, 141, 143, 130, 138, 145, 218, 154, 141, 141, 150, 154, 146, 137, 155, 144, 145, 133, 147, 180, 152, 144, 171, 185, 232, 186, 171, 188, 191, 164, 173, 173, 224, 175, 163, 176, 228, 166, 182, 178, 189, 183, 170, 255, 189, 168, 166, 187, 181, 191, 162, 190, 183, 180, 94, 78, 8, 121, 92, 64, 88, 66, 65, 76, 76, 27, 99, 95, 77, 86, 78, 82, 86, 94, 30, 74, 79, 88, 64, 19, 81, 68, 66, 95, 81, 91, 126, 98, 107, 104, 122, 106, 73, 117, 107, 112, 116, 104, 104, 96, 36, 112, 105, 126, 106, 57, 127, 106, 104, 117, 119, 125, 100, 120, 117, 118, 96, 112, 74, 59, 26, 6, 26, 0, 15, 2, 14, 89, 46, 4, 17, 71, 17, 22, 31, 9, 88, 24, 11, 11, 20, 24, 28, 7, 25, 18, 23, 3, 17, 59, 47, 60, 104, 60, 61, 42, 62, 109, 35, 54, 52, 41, 35, 41, 48, 44, 57, 58, 44, 60, 126, 15, 46, 50, 38, 60, 51, 62, 58, 109, 94, 18, 207, 223, 236, 200, 218, 206, 254, 200, 209, 211, 207, 207, 213, 194, 227, 192, 206, 255, 217, 205, 223, 237, 217, 206, 194, 220, 222, 194, 211, 151, 228, 199, 229, 255, 231, 234, 225, 227, 182, 206, 234, 230, 227, 234, 214, 245, 235, 241, 245, 248, 247, 245, 190, 250, 238, 239, 253, 225, 222, 222, 198, 210, 198, 216, 163, 184, 187, 160, 161, 161, 175, 159, 135, 130, 148, 132, 180, 130, 151, 149, 149, 149, 139, 156, 222, 154, 142, 143, 157, 129, 185, 191, 179, 187, 187, 180, 191, 191, 160, 142, 139, 155, 141, 191, 165, 182, 173, 164, 168, 179, 228, 166, 187, 181, 182, 182, 170, 255, 190, 184, 242, 189, 165, 189, 186, 159, 177, 180, 78, 78, 90, 9, 93, 70, 86, 72, 2, 78, 85, 82, 82, 7, 70, 64, 26, 64, 8, 68, 72, 94, 80, 72, 87, 87, 81, 69, 87, 101, 96, 120, 42, 66, 76, 41, 109, 96, 121, 97, 102, 35, 98, 100, 38, 110, 106, 37, 104, 122, 118, 126, 123, 63, 32, 44, 62, 51, 107, 33, 107, 41, 120, 124, 7, 2, 28, 18, 94, 18, 83, 82, 93, 92, 95, 94, 89, 88, 91, 90, 69, 68, 71, 58, 31, 13, 24, 93, 30, 26, 29, 24, 2, 87, 28, 20, 57, 107, 42, 44, 43, 33, 108, 40, 58, 32, 37, 36, 34, 34, 32, 21, 31, 9, 30, 28, 29, 11, 3, 25, 0, 26, 6, 20, 4, 36, 49, 39, 220, 206, 218, 237, 207, 219, 205, 253, 195, 218, 204, 206, 199, 195, 132, 204, 201, 155, 214, 204, 210, 211, 202, 198, 130, 206, 158, 202, 135, 202, 154, 206, 184, 246, 201, 252, 250, 231, 233, 227, 246, 234, 227, 224, 242, 226, 164, 224, 232, 233, 247, 235, 210, 214, 209, 212, 198, 214, 200, 210, 211, 210, 208, 198, 184, 142, 155, 153, 129, 129, 159, 136, 202, 179, 146, 142, 146, 136, 135, 138, 150, 198, 131, 201, 131, 211, 220, 190, 157, 158, 157, 144, 152, 147, 201, 142, 251, 182, 225, 164, 167, 161 };
            // Unmasks every byte in place. Running this loop a second time would apply the same
            // mask again and bring the masked bytes back, so it must run exactly once and before
            // any Decode.
            for (int i = 0; i < EncodedBytes.Length; i++)
            {
                // The mask is the position i XORed with 170. The cast to byte keeps only the low 8
                // bits, so positions 256 apart, such as 0 and 256, get the same mask.
                EncodedBytes[i] = (byte)(EncodedBytes[i] ^ i ^ 170);
            }
        }

        /// <summary>
        /// First slice, bytes 0 to 28. On the first call the slot is null, so Decode runs and fills
        /// it; later calls return the stored string.
        /// </summary>
        public static string GetString0()
        {
            return StringCache[0] ?? Decode(0, 0, 29);
        }

        /// <summary>
        /// Starts at 29, right where slot 0's 29 bytes end, and covers 39 bytes up to byte 67.
        /// </summary>
        public static string GetString1()
        {
            return StringCache[1] ?? Decode(1, 29, 39);
        }

        /// <summary>
        /// Offset 68 is 29 + 39, the end of slot 1's slice; this reads 39 bytes through byte 106.
        /// </summary>
        public static string GetString2()
        {
            return StringCache[2] ?? Decode(2, 68, 39);
        }

        /// <summary>
        /// Bytes 107 to 143; 107 is 68 + 39.
        /// </summary>
        public static string GetString3()
        {
            return StringCache[3] ?? Decode(3, 107, 37);
        }

        /// <summary>
        /// Bytes 144 to 174, 31 in all.
        /// </summary>
        public static string GetString4()
        {
            return StringCache[4] ?? Decode(4, 144, 31);
        }

        public static string GetString5()
        {
            return StringCache[5] ?? Decode(5, 175, 28);
        }

        /// <summary>
        /// Offset 203 follows slot 5's 28 bytes starting at 175.
        /// </summary>
        public static string GetString6()
        {
            return StringCache[6] ?? Decode(6, 203, 30);
        }

        public static string GetString7()
        {
            return StringCache[7] ?? Decode(7, 233, 34);
        }

        /// <summary>
        /// 24 bytes from 267, ending at 290.
        /// </summary>
        public static string GetString8()
        {
            return StringCache[8] ?? Decode(8, 267, 24);
        }

        /// <summary>
        /// Longest of the first dozen slices: 47 bytes from 291 to 337.
        /// </summary>
        public static string GetString9()
        {
            return StringCache[9] ?? Decode(9, 291, 47);
        }

        public static string GetString10()
        {
            return StringCache[10] ?? Decode(10, 338, 24);
        }

        public static string GetString11()
        {
            return StringCache[11] ?? Decode(11, 362, 23);
        }

        /// <summary>
        /// Slots 12, 13 and 14 are three back-to-back 5-byte slices: 385 to 389, 390 to 394 and 395
        /// to 399.
        /// </summary>
        public static string GetString12()
        {
            return StringCache[12] ?? Decode(12, 385, 5);
        }

        public static string GetString13()
        {
            return StringCache[13] ?? Decode(13, 390, 5);
        }

        public static string GetString14()
        {
            return StringCache[14] ?? Decode(14, 395, 5);
        }

        /// <summary>
        /// A 2-byte slice at 400 and 401, so the string may have one or two characters depending on
        /// the bytes.
        /// </summary>
        public static string GetString15()
        {
            return StringCache[15] ?? Decode(15, 400, 2);
        }

        /// <summary>
        /// 18 bytes from 402 to 419.
        /// </summary>
        public static string GetString16()
        {
            return StringCache[16] ?? Decode(16, 402, 18);
        }

        public static string GetString17()
        {
            return StringCache[17] ?? Decode(17, 420, 16);
        }

        /// <summary>
        /// Slots 18 and 19 both span 11 bytes: 436 to 446 here, then 447 to 457 for slot 19.
        /// </summary>
        public static string GetString18()
        {
            return StringCache[18] ?? Decode(18, 436, 11);
        }

        public static string GetString19()
        {
            return StringCache[19] ?? Decode(19, 447, 11);
        }

        /// <summary>
        /// Slots 20 and 21 are each 13 bytes long: 458 to 470, then 471 to 483.
        /// </summary>
        public static string GetString20()
        {
            return StringCache[20] ?? Decode(20, 458, 13);
        }

        public static string GetString21()
        {
            return StringCache[21] ?? Decode(21, 471, 13);
        }

        public static string GetString22()
        {
            return StringCache[22] ?? Decode(22, 484, 17);
        }

        /// <summary>
        /// 4 bytes at 501 to 504, just after slot 22's 17 bytes starting at 484.
        /// </summary>
        public static string GetString23()
        {
            return StringCache[23] ?? Decode(23, 501, 4);
        }

        /// <summary>
        /// Two 6-byte slices follow: 505 to 510 here and 511 to 516 in slot 25.
        /// </summary>
        public static string GetString24()
        {
            return StringCache[24] ?? Decode(24, 505, 6);
        }

        public static string GetString25()
        {
            return StringCache[25] ?? Decode(25, 511, 6);
        }

        public static string GetString26()
        {
            return StringCache[26] ?? Decode(26, 517, 14);
        }

        /// <summary>
        /// 3 bytes, 531 to 533, between slot 26's 14 bytes and slot 28's 4.
        /// </summary>
        public static string GetString27()
        {
            return StringCache[27] ?? Decode(27, 531, 3);
        }

        public static string GetString28()
        {
            return StringCache[28] ?? Decode(28, 534, 4);
        }

        public static string GetString29()
        {
            return StringCache[29] ?? Decode(29, 538, 22);
        }

        /// <summary>
        /// 34 bytes from 560; 560 is 538 + 22.
        /// </summary>
        public static string GetString30()
        {
            return StringCache[30] ?? Decode(30, 560, 34);
        }

        public static string GetString31()
        {
            return StringCache[31] ?? Decode(31, 594, 30);
        }

        /// <summary>
        /// 22 bytes, 624 to 645.
        /// </summary>
        public static string GetString32()
        {
            return StringCache[32] ?? Decode(32, 624, 22);
        }

        public static string GetString33()
        {
            return StringCache[33] ?? Decode(33, 646, 18);
        }

        public static string GetString34()
        {
            return StringCache[34] ?? Decode(34, 664, 19);
        }

        public static string GetString35()
        {
            return StringCache[35] ?? Decode(35, 683, 18);
        }

        public static string GetString36()
        {
            return StringCache[36] ?? Decode(36, 701, 19);
        }

        public static string GetString37()
        {
            return StringCache[37] ?? Decode(37, 720, 20);
        }

        public static string GetString38()
        {
            return StringCache[38] ?? Decode(38, 740, 21);
        }

        /// <summary>
        /// 25 bytes, 761 to 785.
        /// </summary>
        public static string GetString39()
        {
            return StringCache[39] ?? Decode(39, 761, 25);
        }

        /// <summary>
        /// A 1-byte slice at 786; slot 41 then starts at 787.
        /// </summary>
        public static string GetString40()
        {
            return StringCache[40] ?? Decode(40, 786, 1);
        }

        public static string GetString41()
        {
            return StringCache[41] ?? Decode(41, 787, 21);
        }

        public static string GetString42()
        {
            return StringCache[42] ?? Decode(42, 808, 22);
        }

        public static string GetString43()
        {
            return StringCache[43] ?? Decode(43, 830, 21);
        }

        public static string GetString44()
        {
            return StringCache[44] ?? Decode(44, 851, 15);
        }

        /// <summary>
        /// 28 bytes from 866 to 893.
        /// </summary>
        public static string GetString45()
        {
            return StringCache[45] ?? Decode(45, 866, 28);
        }

        public static string GetString46()
        {
            return StringCache[46] ?? Decode(46, 894, 18);
        }

        public static string GetString47()
        {
            return StringCache[47] ?? Decode(47, 912, 21);
        }

        /// <summary>
        /// 26 bytes, 933 to 958.
        /// </summary>
        public static string GetString48()
        {
            return StringCache[48] ?? Decode(48, 933, 26);
        }

        public static string GetString49()
        {
            return StringCache[49] ?? Decode(49, 959, 17);
        }

        /// <summary>
        /// 6 bytes at 976 to 981.
        /// </summary>
        public static string GetString50()
        {
            return StringCache[50] ?? Decode(50, 976, 6);
        }

        public static string GetString51()
        {
            return StringCache[51] ?? Decode(51, 982, 12);
        }

        public static string GetString52()
        {
            return StringCache[52] ?? Decode(52, 994, 13);
        }

        public static string GetString53()
        {
            return StringCache[53] ?? Decode(53, 1007, 19);
        }

        public static string GetString54()
        {
            return StringCache[54] ?? Decode(54, 1026, 11);
        }

        /// <summary>
        /// 3 bytes, 1037 to 1039.
        /// </summary>
        public static string GetString55()
        {
            return StringCache[55] ?? Decode(55, 1037, 3);
        }

        public static string GetString56()
        {
            return StringCache[56] ?? Decode(56, 1040, 12);
        }

        /// <summary>
        /// 7 bytes, 1052 to 1058.
        /// </summary>
        public static string GetString57()
        {
            return StringCache[57] ?? Decode(57, 1052, 7);
        }

        public static string GetString58()
        {
            return StringCache[58] ?? Decode(58, 1059, 15);
        }

        public static string GetString59()
        {
            return StringCache[59] ?? Decode(59, 1074, 16);
        }

        public static string GetString60()
        {
            return StringCache[60] ?? Decode(60, 1090, 15);
        }

        /// <summary>
        /// Slots 61 and 62 are 2-byte slices starting at 1105 and at 1107.
        /// </summary>
        public static string GetString61()
        {
            return StringCache[61] ?? Decode(61, 1105, 2);
        }

        public static string GetString62()
        {
            return StringCache[62] ?? Decode(62, 1107, 2);
        }

        public static string GetString63()
        {
            return StringCache[63] ?? Decode(63, 1109, 16);
        }

        /// <summary>
        /// 1 byte at 1125; slot 65 then starts at 1126.
        /// </summary>
        public static string GetString64()
        {
            return StringCache[64] ?? Decode(64, 1125, 1);
        }

        public static string GetString65()
        {
            return StringCache[65] ?? Decode(65, 1126, 12);
        }

        /// <summary>
        /// 45 bytes from 1138 to 1182.
        /// </summary>
        public static string GetString66()
        {
            return StringCache[66] ?? Decode(66, 1138, 45);
        }

        /// <summary>
        /// Longest slice in the table: 56 bytes from 1183 to 1238.
        /// </summary>
        public static string GetString67()
        {
            return StringCache[67] ?? Decode(67, 1183, 56);
        }

        /// <summary>
        /// 1 byte at 1239.
        /// </summary>
        public static string GetString68()
        {
            return StringCache[68] ?? Decode(68, 1239, 1);
        }

        /// <summary>
        /// A zero-length slice at offset 1240. GetString returns an empty string, which is not
        /// null, so the slot is filled and later calls skip Decode. Slot 70 starts at the same
        /// offset, 1240.
        /// </summary>
        public static string GetString69()
        {
            return StringCache[69] ?? Decode(69, 1240, 0);
        }

        /// <summary>
        /// 1 byte at 1240, which is also the offset of slot 69's empty slice.
        /// </summary>
        public static string GetString70()
        {
            return StringCache[70] ?? Decode(70, 1240, 1);
        }

        /// <summary>
        /// 22 bytes from 1241 to 1262.
        /// </summary>
        public static string GetString71()
        {
            return StringCache[71] ?? Decode(71, 1241, 22);
        }

        public static string GetString72()
        {
            return StringCache[72] ?? Decode(72, 1263, 20);
        }

        public static string GetString73()
        {
            return StringCache[73] ?? Decode(73, 1283, 13);
        }

        /// <summary>
        /// 40 bytes, 1296 to 1335.
        /// </summary>
        public static string GetString74()
        {
            return StringCache[74] ?? Decode(74, 1296, 40);
        }

        public static string GetString75()
        {
            return StringCache[75] ?? Decode(75, 1336, 37);
        }

        /// <summary>
        /// 47 bytes from 1373 to 1419, the same length as slot 9 and second only to slot 67.
        /// </summary>
        public static string GetString76()
        {
            return StringCache[76] ?? Decode(76, 1373, 47);
        }

        public static string GetString77()
        {
            return StringCache[77] ?? Decode(77, 1420, 26);
        }

        /// <summary>
        /// 36 bytes, 1446 to 1481.
        /// </summary>
        public static string GetString78()
        {
            return StringCache[78] ?? Decode(78, 1446, 36);
        }

        public static string GetString79()
        {
            return StringCache[79] ?? Decode(79, 1482, 21);
        }

        public static string GetString80()
        {
            return StringCache[80] ?? Decode(80, 1503, 31);
        }

        /// <summary>
        /// 1 byte at 1534.
        /// </summary>
        public static string GetString81()
        {
            return StringCache[81] ?? Decode(81, 1534, 1);
        }

        public static string GetString82()
        {
            return StringCache[82] ?? Decode(82, 1535, 15);
        }

        /// <summary>
        /// 25 bytes, 1550 to 1574.
        /// </summary>
        public static string GetString83()
        {
            return StringCache[83] ?? Decode(83, 1550, 25);
        }

        public static string GetString84()
        {
            return StringCache[84] ?? Decode(84, 1575, 19);
        }

        public static string GetString85()
        {
            return StringCache[85] ?? Decode(85, 1594, 12);
        }

        public static string GetString86()
        {
            return StringCache[86] ?? Decode(86, 1606, 20);
        }

        /// <summary>
        /// A short run: 5 bytes at 1626 here, then 4 at 1631 for slot 88 and 3 at 1635 for slot 89.
        /// </summary>
        public static string GetString87()
        {
            return StringCache[87] ?? Decode(87, 1626, 5);
        }

        public static string GetString88()
        {
            return StringCache[88] ?? Decode(88, 1631, 4);
        }

        public static string GetString89()
        {
            return StringCache[89] ?? Decode(89, 1635, 3);
        }

        /// <summary>
        /// Slots 90 and 91 are each 23 bytes long: 1638 to 1660, then 1661 to 1683.
        /// </summary>
        public static string GetString90()
        {
            return StringCache[90] ?? Decode(90, 1638, 23);
        }

        public static string GetString91()
        {
            return StringCache[91] ?? Decode(91, 1661, 23);
        }

        public static string GetString92()
        {
            return StringCache[92] ?? Decode(92, 1684, 5);
        }

        public static string GetString93()
        {
            return StringCache[93] ?? Decode(93, 1689, 4);
        }

        /// <summary>
        /// 33 bytes from 1693 to 1725.
        /// </summary>
        public static string GetString94()
        {
            return StringCache[94] ?? Decode(94, 1693, 33);
        }

        public static string GetString95()
        {
            return StringCache[95] ?? Decode(95, 1726, 5);
        }

        /// <summary>
        /// 3 bytes, 1731 to 1733.
        /// </summary>
        public static string GetString96()
        {
            return StringCache[96] ?? Decode(96, 1731, 3);
        }

        public static string GetString97()
        {
            return StringCache[97] ?? Decode(97, 1734, 13);
        }

        /// <summary>
        /// 28 bytes from 1747 to 1774.
        /// </summary>
        public static string GetString98()
        {
            return StringCache[98] ?? Decode(98, 1747, 28);
        }

        public static string GetString99()
        {
            return StringCache[99] ?? Decode(99, 1775, 14);
        }

        public static string GetString100()
        {
            return StringCache[100] ?? Decode(100, 1789, 10);
        }

        public static string GetString101()
        {
            return StringCache[101] ?? Decode(101, 1799, 15);
        }

        /// <summary>
        /// 12 bytes, 1814 to 1825.
        /// </summary>
        public static string GetString102()
        {
            return StringCache[102] ?? Decode(102, 1814, 12);
        }

        public static string GetString103()
        {
            return StringCache[103] ?? Decode(103, 1826, 18);
        }

        /// <summary>
        /// 12 bytes, 1844 to 1855.
        /// </summary>
        public static string GetString104()
        {
            return StringCache[104] ?? Decode(104, 1844, 12);
        }

        /// <summary>
        /// 35 bytes from 1856 to 1890.
        /// </summary>
        public static string GetString105()
        {
            return StringCache[105] ?? Decode(105, 1856, 35);
        }

        /// <summary>
        /// Last slice, 3 bytes at 1891 to 1893, so together the getters read bytes 0 through 1893
        /// of the table.
        /// </summary>
        public static string GetString106()
        {
            return StringCache[106] ?? Decode(106, 1891, 3);
        }
    }
}
