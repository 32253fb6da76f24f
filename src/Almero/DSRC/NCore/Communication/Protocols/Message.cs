/*
 * Converts a protocol message between object form and a single line: the text constructor parses
 * protocol, command and length-prefixed body items, and Serialize writes them back in the same
 * layout. Because each item carries its length, item text may contain ';' or ':' without escaping.
 * Malformed text raises FormatException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Almero.DSRC.NCore.Communication.Protocols
{
    /// <summary>
    /// A text message of the TALVELIA protocol: protocol, command and body items.
    /// Text form: <c>PROTOCOL;COMMAND</c> followed by <c>;length:item</c> for each body item
    /// (length in characters), so any item text, empty ones included, comes back unchanged.
    /// </summary>
    public class Message
    {
        private const char SEPARATOR = ';';
        private const char LENGTH_END = ':';

        public Protocol Protocol { get; }

        public Command Command { get; }

        public string[] Body { get; }

        public bool ContainsBody
        {
            get { return Body.Length > 0; }
        }

        public Message(Protocol protocol, Command command, IEnumerable<string> body)
        {
            Protocol = protocol;
            Command = command;
            // A null body becomes an empty array, so Body is never null after this constructor.
            Body = body?.ToArray() ?? new string[0];
        }

        public Message(string raw)
        {
            if (string.IsNullOrEmpty(raw)) throw new FormatException(Strings.StringTable.GetString58());

            var protocolEnd = raw.IndexOf(SEPARATOR);
            if (protocolEnd < 0) throw new FormatException(Strings.StringTable.GetString58());
            // Without a second separator the whole rest of the line is the command and the body is
            // empty.
            var commandEnd = raw.IndexOf(SEPARATOR, protocolEnd + 1);
            if (commandEnd < 0) commandEnd = raw.Length;

            Protocol = Parse<Protocol>(raw.Substring(0, protocolEnd), Strings.StringTable.GetString59());
            Command = Parse<Command>(raw.Substring(protocolEnd + 1, commandEnd - protocolEnd - 1), Strings.StringTable.GetString60());

            var body = new List<string>();
            var position = commandEnd;
            while (position < raw.Length)
            {
                // Each item is ';', decimal digits, ':', then exactly that many characters; the
                // tail ";2:ab;0:" yields "ab" and an empty item.
                var lengthEnd = raw.IndexOf(LENGTH_END, position + 1);
                int length;
                // NumberStyles.None admits digits only, with no sign or spaces, and the length may
                // not exceed the characters left after ':'.
                if (raw[position] != SEPARATOR || lengthEnd < 0 ||
                    !int.TryParse(raw.Substring(position + 1, lengthEnd - position - 1), NumberStyles.None, CultureInfo.InvariantCulture, out length) ||
                    length > raw.Length - lengthEnd - 1)
                {
                    throw new FormatException(Strings.StringTable.GetString58());
                }
                body.Add(raw.Substring(lengthEnd + 1, length));
                position = lengthEnd + 1 + length;
            }
            Body = body.ToArray();
        }

        private static T Parse<T>(string name, string error) where T : struct
        {
            // IsDefined with a string matches member names exactly, so numeric text such as "1" is
            // rejected instead of becoming an unnamed value.
            if (!Enum.IsDefined(typeof(T), name)) throw new FormatException(error);
            return (T)Enum.Parse(typeof(T), name);
        }

        /// <summary>
        /// Serialises the message into its text form.
        /// </summary>
        public string Serialize()
        {
            var builder = new StringBuilder();
            builder.Append(Protocol).Append(SEPARATOR).Append(Command);
            foreach (var item in Body)
            {
                // A null item is written as an empty one, so it parses back as "".
                var text = item ?? string.Empty;
                builder.Append(SEPARATOR).Append(text.Length).Append(LENGTH_END).Append(text);
            }
            return builder.ToString();
        }
    }
}
