using System;
using System.Collections.Generic;
using System.Linq;
using Almero.Colloquium.Client;
using Almero.DSRC.NCore.Communication.Models;
using Almero.Utils.Time;
using Almero.DSRC.NCore.Communication.Protocols;

namespace Almero.DSRC.NCore.Communication
{
    /// <summary>
    /// Implementacija klijenta koji se/che povezuje sa modulom zasnovanom na INELO uređaju.
    /// </summary>
    [Obsolete]
    public class VehicleClientInelo : IVehicleClient
    {
        /// <summary>
        /// Klijent.
        /// </summary>
        internal StringClient Client;

        /// <summary>
        /// Protokol.
        /// </summary>
        private INELO protocol = new INELO(null);

        /// <summary>
        /// Akcija koja se poziva u slučaju prekoračenja kapaciteta konektovanih korisnika.
        /// </summary>
        public Action<int> OnSessionLimitExceeded { get; set; }

        /// <summary>
        /// Akcija koja se poziva u slučaju odbijanja autentifikacije.
        /// </summary>
        public Action OnPermissionError { get; set; }

        /// <summary>
        /// Vraća ili postavlja ID sesije.
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// Timestamp serverske komponente; nije podržan za ovaj uređaj.
        /// </summary>
        public UInt32 Timestamp => throw new NotSupportedException();

        /// <summary>
        /// Indikator konektovanosti klijenta; nije podržan za ovaj uređaj.
        /// </summary>
        public bool IsClientConnected => throw new NotSupportedException();

        /// <summary>
        /// Inicijalizuje novi objekat.
        /// </summary>
        /// <param name="Address">IP adresa na koju se povezuje.</param>
        /// <param name="Port">Port na koji se povezuje.</param>
        public VehicleClientInelo(string Address, int Port)
        {
            Client = new StringClient(Address, Port);
        }

        /// <summary>
        /// Briše server klijenta iz memorije.
        /// </summary>
        public void Dispose()
        {
            Client.Dispose();
        }

        /// <summary>
        /// Proverava da li odgovor servera predstavlja grešku.
        /// </summary>
        /// <param name="response">Odgovor servera.</param>
        /// <returns>Da li je odgovor greška.</returns>
        private bool IsError(string response)
        {
            return !string.IsNullOrEmpty(response) && App.Strings2.StringTable.GetString1().Equals(response);
        }

        /// <summary>
        /// Pokušava da otvori sesiju na serversku komponentu i ukoliko uspe, dobija jedinstveni ID koji se koristi kod svakog zahteva.
        /// </summary>
        /// <param name="CardId">ID kartice koji se koristi u autentifikaciji. Ne sme biti NULL ili prazna niska.</param>
        /// <param name="Timeout">Timeout povezivanja i autentifikacije.</param>
        /// <returns>Da li je uspešno autentifikovan.</returns>
        public bool Authenticate(string CardId, int Timeout)
        {
            try
            {
                // Connect is tried only when not connected. The second check catches a Connect
                // that returned without connecting.
                if (!Client.Connected)
                {
                    Client.Connect(Timeout);
                }

                if (!Client.Connected)
                {
                    return false;
                }

                // The card id is sent as given. The whole reply, when it is neither empty nor the
                // error text, becomes the session id.
                string request = protocol.CreateRequest(INELO.CMDAuth, CardId);
                Client.Send(request);

                string response = Client.Receive(Timeout);

                if (string.IsNullOrEmpty(response))
                {
                    return false;
                }

                // A rejected login raises the permission callback and drops the connection, so the
                // next call connects again.
                if (IsError(response))
                {
                    OnPermissionError?.Invoke();
                    Client.Disconnect();
                    return false;
                }

                SessionId = response;
                return true;
            }
            catch (Exception)
            {
                // Any exception counts as a failed login.
                return false;
            }
        }

        /// <summary>
        /// Zatvara postojeću sesiju, što je korisno jer server klijenata nije previše moćan, pa je važno vršiti stalno oslobađanje softverskih resursa.
        /// </summary>
        /// <param name="Timeout">Timeout čitanja / pisanja.</param>
        public void Logout(int Timeout)
        {
            
        }

        /// <summary>
        /// Preuzima sve podatke novije od prosleđenog vremena i dodatno će preuzeti slike.
        /// </summary>
        /// <param name="Start">Vreme preuzimanja podataka.</param>
        /// <param name="Timeout">Timeout DSRC komunikacije.</param>
        /// <param name="Images">Da li se pored podataka preuzimaju i slike.</param>
        /// <returns>Niz vozila.</returns>
        public Vehicle[] GetRTMDatas(DateTime Start, int Timeout, bool Images)
        {
            AntennaStatus status;
            return GetRTMDatas(Start, Timeout, Images, out status);
        }

        /// <summary>
        /// Preuzima sve podatke novije od prosleđenog vremena i dodatno će preuzeti slike.
        /// </summary>
        /// <param name="Start">Vreme preuzimanja podataka.</param>
        /// <param name="Timeout">Timeout DSRC komunikacije.</param>
        /// <param name="Images">Da li se pored podataka preuzimaju i slike.</param>
        /// <param name="status">status antene.</param>
        /// <returns>Niz vozila.</returns>
        private Vehicle[] GetRTMDatas(DateTime Start, int Timeout, bool Images, out AntennaStatus status)
        {
            // The status stays UNKNOWN on every early return.
            status = AntennaStatus.UNKNOWN;

            try
            {
                if (!Client.Connected)
                {
                    Client.Connect(Timeout);
                }

                if (!Client.Connected)
                {
                    // Null means failure: no connection, rejection or exception. An empty reply
                    // gives an empty array instead, so callers can tell the two apart.
                    return null;
                }

                UnixTime uxt = new UnixTime(Start);
                List<Vehicle> results = new List<Vehicle>();

                // The start time goes out as whole Unix seconds, together with the session id.
                string request = protocol.CreateRequest(INELO.CMDGET, uxt.TotalSeconds.ToString(), SessionId);
                Client.Send(request);

                string response = Client.Receive(Timeout);

                if (string.IsNullOrEmpty(response))
                {
                    return results.ToArray();
                }

                if (IsError(response))
                {
                    OnPermissionError?.Invoke();
                    Client.Disconnect();
                    return null;
                }

                // Each line is one vehicle. A trailing newline leaves an empty last line, which is
                // passed to FromFrame like the others.
                string[] vehicles = response.Split('\n');

                // The text before each line's first ';' is read as a status, non-numbers count as
                // UNKNOWN, and the highest value wins. Example: lines starting with 2 and 0 give
                // status 2.
                status = (AntennaStatus)vehicles.Select(x => int.TryParse(x.Split(';').First(), out int s) ? s : (int)AntennaStatus.UNKNOWN).Max();

                for (int i = 0; i < vehicles.Length; i++)
                {
                    Vehicle vehicle = protocol.FromFrame(vehicles[i]);

                    // Lines that FromFrame cannot turn into a vehicle are skipped rather than
                    // failing the download.
                    if (vehicle == null)
                    {
                        continue;
                    }

                    results.Add(vehicle);
                }

                return results.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Preuzima sve podatke novije od prosleđenog vremena i dodatno će preuzeti slike.
        /// </summary>
        /// <param name="Start">Vreme preuzimanja podataka.</param>
        /// <param name="Timeout">Timeout DSRC komunikacije.</param>
        /// <param name="Images">Da li se pored podataka preuzimaju i slike.</param>
        /// <returns>Niz vozila.</returns>
        public MessageData DownloadData(DateTime Start, int Timeout, bool Images)
        {
            // The vehicles are null when the download failed, and the status is then UNKNOWN.
            Vehicle[] result = GetRTMDatas(Start, Timeout, Images, out var status);
            return new MessageData(status, result);
        }

        /// <summary>
        /// Preuzimanje slika nije podržano za ovaj uređaj.
        /// </summary>
        /// <param name="Id">Identifikator vožnje.</param>
        /// <param name="Timeout">Timeout povezivanja i učitavanja slike.</param>
        /// <returns>Ne vraća vrednost.</returns>
        List<byte[]> IVehicleClient.GetImage(RideId Id, int Timeout)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Preuzimanje informacija o aplikaciji nije podržano za ovaj uređaj.
        /// </summary>
        /// <param name="timeout">Timeout komunikacije.</param>
        /// <returns>Ne vraća vrednost.</returns>
        public PresTacho.AppInfo.ApplicationInfo GetApplicationId(int timeout)
        {
            throw new NotSupportedException();
        }
    }
}
