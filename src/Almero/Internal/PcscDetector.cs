/*
 * Lists PC/SC reader names from a system-scope context and wraps them as SmartCardReader objects,
 * either all at once or one reader chosen by name.
 */
using PCSC;
using PCSC.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using Almero.Reader;

namespace Almero.Internal
{
    internal class PcscDetector : IReaderDetector
    {
        public IList<String> Devices
        {
            get
            {
                try
                {
                    using (var context = ContextFactory.Instance.Establish(SCardScope.System))
                    {
                        string[] readers = context.GetReaders();
                        return (readers ?? new string[0]).ToList();
                    }
                }
                catch (NoServiceException)
                {
                    // When no PC/SC service is running, the result is an empty list rather than an
                    // error.
                    return new string[0];
                }
            }
        }

        public IList<IReader> Detect()
        {
            return Devices.Select<string, IReader>(name => new SmartCardReader(name)).ToList();
        }

        public IReader GetReader(string name)
        {
            using (var context = ContextFactory.Instance.Establish(SCardScope.System))
            {
                // Matches by prefix, so a short name picks the first reader whose full name begins
                // with it; unlike Devices, a missing service is not caught here.
                string readerName = (context.GetReaders() ?? new string[0]).FirstOrDefault(n => n.StartsWith(name));
                if (readerName == null)
                {
                    throw new ArgumentException();
                }

                return new SmartCardReader(readerName);
            }
        }
    }
}
