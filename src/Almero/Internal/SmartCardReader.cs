/*
 * Wraps one named PC/SC reader for exchanging raw commands with an inserted card. The constructor
 * opens a system-scope context and rejects names the context doesn't list. Init starts a card
 * monitor and opens or restores an exclusive connection, retrying transient failures. The
 * monitor's callbacks clear IsInitialized on insertion, removal or reader loss, so the next Init
 * reconnects instead of returning early. SendDataToCard needs that connection and serialises
 * exchanges on the Sync lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Almero.Reader;

using Almero.Utils;

using PCSC;
using PCSC.Monitoring;

namespace Almero.Internal
{
    class SmartCardReader : IReader
    {
		/// <summary>
		/// Exposed as Sync. Monitor locks are reentrant, so a caller holding this lock can still
		/// call SendDataToCard and keep a multi-command exchange together.
		/// </summary>
		private readonly object mLock = new object();
		private ICardReader mCardReader;
		private ISCardContext mContext;
		private ISCardMonitor mMonitor;
		private string mName;
		/// <summary>
		/// Init returns at once while this is true. Monitor events and a reset-card error clear it
		/// to force a reconnect.
		/// </summary>
		private bool mIsInitialized = false;

		/// <summary>
		/// Retry uses these values: three attempts with a 500 ms sleep after each failure, so up to
		/// 1.5 s of waiting before an AggregateException.
		/// </summary>
		private const int RETRY_COUNT = 3;
		private static readonly TimeSpan RETRY_DELAY = TimeSpan.FromMilliseconds(500);

		private ReaderEvent SmartCardRemoveCallback;
		private ReaderEvent SmartCardInsertCallback;
		/// <summary>
		/// Read only when connecting or reconnecting, so SetProtocol takes effect at the next Init,
		/// not on the open connection.
		/// </summary>
		private SCardProtocol mProtocol = SCardProtocol.T1;

        public SmartCardReader(string scReaderName)
        {
            // If the name is missing, the context is released before throwing so it isn't left
            // open.
            mContext = ContextFactory.Instance.Establish(SCardScope.System);
            if (!mContext.GetReaders().Contains(scReaderName))
            {
                mContext.Release();
                throw new ArgumentException(scReaderName + Loc.GetString("app_excp_smartcard_not_found"));
            }
            Name = scReaderName;
        }
        public string Name 
		{ 
			get { return mName;} 
			private set { mName = value;}
		}

        public bool IsInitialized 
		{
			get {return mIsInitialized;}
			private set {mIsInitialized = value;}
		}

        public object Sync
        {
            get { return mLock; }
        }

        public event ReaderEvent SmartCardRemove
        {
            add
            {
                // Subscribes without a lock: the handler is combined with the observed list, and
                // the result is installed only if the field still holds that list. Otherwise the
                // loop retries with the newer value, so concurrent subscribers never overwrite
                // each other.
                ReaderEvent eventPtr = this.SmartCardRemoveCallback;
                ReaderEvent comparand;
                do
                {
                    comparand = eventPtr;
                    ReaderEvent value2 = (ReaderEvent)Delegate.Combine(comparand, value);
                    eventPtr = System.Threading.Interlocked.CompareExchange<ReaderEvent>(ref this.SmartCardRemoveCallback, value2, comparand);
                }
                while (eventPtr != comparand);
            }
            remove
            {
                ReaderEvent eventPtr = this.SmartCardRemoveCallback;
                ReaderEvent comparand;
                do
                {
                    comparand = eventPtr;
                    ReaderEvent value2 = (ReaderEvent)Delegate.Remove(comparand, value);
                    eventPtr = System.Threading.Interlocked.CompareExchange<ReaderEvent>(ref this.SmartCardRemoveCallback, value2, comparand);
                }
                while (eventPtr != comparand);
            }
        }

        public event ReaderEvent SmartCardInsert
        {
            add
            {
                ReaderEvent eventPtr = this.SmartCardInsertCallback;
                ReaderEvent comparand;
                do
                {
                    comparand = eventPtr;
                    ReaderEvent value2 = (ReaderEvent)Delegate.Combine(comparand, value);
                    eventPtr = System.Threading.Interlocked.CompareExchange<ReaderEvent>(ref this.SmartCardInsertCallback, value2, comparand);
                }
                while (eventPtr != comparand);
            }
            remove
            {
                ReaderEvent eventPtr = this.SmartCardInsertCallback;
                ReaderEvent comparand;
                do
                {
                    comparand = eventPtr;
                    ReaderEvent value2 = (ReaderEvent)Delegate.Remove(comparand, value);
                    eventPtr = System.Threading.Interlocked.CompareExchange<ReaderEvent>(ref this.SmartCardInsertCallback, value2, comparand);
                }
                while (eventPtr != comparand);
            }
        }

		/// <summary>
		/// Calls func until it succeeds, up to retryCount times, collecting each failure. If
		/// cancellation was requested after a failure, it returns default(T) without throwing.
		/// Example with three attempts: fail, fail, success returns the third result after two
		/// sleeps. Three failures throw an AggregateException holding all three in order.
		/// </summary>
		private T Retry<T>(Func<T> func, int retryCount, TimeSpan retryDelay, System.Threading.CancellationTokenSource cancellationTokenSource = default(System.Threading.CancellationTokenSource))
		{
			List<Exception> exceptions = new List<Exception>();
			for (int i = 0; i < retryCount; ++i)
			{
				try
				{
					return func();
				}
				catch (Exception x)
				{
					exceptions.Add(x);
				}
				if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
					return default(T);
				System.Threading.Thread.Sleep(retryDelay);
			}
			throw new AggregateException(exceptions);
		}

		/// <summary>
		/// Action form of the same loop. On cancellation it returns silently, so the caller can't
		/// tell success from cancellation.
		/// </summary>
		private void Retry(Action action, int retryCount, TimeSpan retryDelay, System.Threading.CancellationTokenSource cancellationTokenSource = default(System.Threading.CancellationTokenSource))
		{
			List<Exception> exceptions = new List<Exception>();
			for (int i = 0; i < retryCount; ++i)
			{
				try
				{
					action();
					return;
				}
				catch (Exception x)
				{
					exceptions.Add(x);
				}
				if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
					return;
				System.Threading.Thread.Sleep(retryDelay);
			}
			throw new AggregateException(exceptions);
		}

        private void StartCardMonitoring()
		{
			//Recreating context due to possible reader hot plugging
			if (mContext == null)
			{
				mContext = ContextFactory.Instance.Establish(SCardScope.System);
			}
			else if (!mContext.IsValid())
			{
				mContext.Release();
				mContext = ContextFactory.Instance.Establish(SCardScope.System);
			}

			// The old monitor is cancelled and disposed before it is replaced, so its handlers
			// don't keep firing alongside the new monitor's.
			mMonitor?.Cancel();
			mMonitor?.Dispose();
			mMonitor = MonitorFactory.Instance.Create(SCardScope.System);
			mMonitor.Initialized += OnInitialisedEventFired;
			mMonitor.StatusChanged += OnStatusChangeEventFired;
			mMonitor.CardInserted += this.OnCardInsertedEventFired;
			mMonitor.CardRemoved += OnCardRemovedEventFired;
			mMonitor.Start(Name);
        }


        /// <summary>
        /// Tears down in dependency order: the monitor, then the card connection (disconnected,
        /// leaving the card as is), then the reader object, then the context they came from.
        /// </summary>
        public void Dispose()
        {
			mMonitor?.Dispose();
			mCardReader?.Disconnect(SCardReaderDisposition.Leave);
			mCardReader?.Dispose();
			mContext?.Release();
		}

		/// <summary>
		/// Starts true, so a card is assumed present until the monitor's Initialized or removal
		/// event says otherwise.
		/// </summary>
		private bool mIsCardPresenceDetected = true;
		public bool GetCardPresence() => mIsCardPresenceDetected;

        /// <summary>
        /// Each call past the early return recreates the monitor, then takes one of three paths.
        /// With no reader yet it connects directly. If the reader is still connected, it reconnects
        /// with a card reset under Retry. If the reader object exists but is disconnected, it
        /// disposes it and connects afresh under Retry.
        /// </summary>
        public void Init()
        {
            if(IsInitialized == true)
            {
                return;
            }

            StartCardMonitoring();
			
			
            try
            {
				if (mCardReader == null)
				{
					mCardReader = mContext.ConnectReader(Name, SCardShareMode.Exclusive, mProtocol);
				}
				else if (mCardReader.IsConnected)
				{
					//Internal PCSC lib needs some time to restore communication with card after medium insertion
					Retry(() => mCardReader.Reconnect(SCardShareMode.Exclusive, mProtocol, SCardReaderDisposition.Reset), RETRY_COUNT, RETRY_DELAY);
				}
				else
				{
					mCardReader.Disconnect(SCardReaderDisposition.Reset);
					mCardReader.Dispose();
					mCardReader = Retry( () => mContext.ConnectReader(Name, SCardShareMode.Exclusive, mProtocol), RETRY_COUNT, RETRY_DELAY);
				}
                IsInitialized = mCardReader != null;
            }
            catch (Exception e)
            {
                // On failure the reader is dropped, so the next Init starts a fresh connection.
                // When Retry wrapped the failures, the cause is the last attempt's exception.
                // Three PC/SC errors are turned into library exceptions with localized text.
                mCardReader?.Dispose();
                mCardReader = null;
                Exception cause = (e as AggregateException)?.InnerExceptions.Last() ?? e;
                if (cause is PCSC.Exceptions.SharingViolationException) throw new NoSmartCardReaderException(Loc.GetString("app_excp_reader_unavailable") + Name + Loc.GetString("app_excp_smartcard_retry_card_insert"), cause);
                if (cause is PCSC.Exceptions.UnresponsiveCardException) throw new NoSmartCardException(Loc.GetString("app_excp_smartcard_not_detected"), cause);
                if (cause is PCSC.Exceptions.RemovedCardException) throw new NoSmartCardException(Loc.GetString("app_excp_smartcard_removed_during_operation"), cause);
				// Example: three failures of one exception type rethrow the last of them. Mixed
				// types, or an exception that didn't come through Retry, rethrow the original.
				if (e is AggregateException aggregateException)
				{
					if(aggregateException.InnerExceptions.Select(x => x.GetType()).Distinct().Count() == 1)
					{
						throw aggregateException.InnerExceptions.Last();
					}
				}
                throw;
            }
        }

        /// <summary>
        /// Needs a connection from Init. Replies are received into a 500-byte buffer and returned
        /// trimmed to the byte count that Transmit reports.
        /// </summary>
        public Byte[] SendDataToCard(Byte[] data)
        {
            lock (Sync)
            {
                var receivedDataArray = new Byte[500];

                Int32 receivedDataSize;

                try
                {
                    receivedDataSize = mCardReader.Transmit(data, receivedDataArray);
                }
                catch (PCSC.Exceptions.PCSCException exception)
                {
                    // A reset card ends the session, so IsInitialized is cleared and the next Init
                    // takes the reconnect path; the error is still rethrown.
                    if (exception.SCardError == SCardError.ResetCard)
                    {
                        IsInitialized = false;
                    }
                    throw;
                }
                var result = new Byte[receivedDataSize];
                Array.Copy(receivedDataArray, result, receivedDataSize);

                return result;
            }
        }
#pragma warning disable CS1591
        public void SetProtocol(Protocol protocol)
		{
			mProtocol = protocol == Protocol.T0 ? SCardProtocol.T0 : SCardProtocol.T1;
		}
#pragma warning restore CS1591

		public override String ToString()
		{
			return Name;
		}

		private void OnStatusChangeEventFired(object sender, StatusChangeEventArgs args)
        {
            // An unavailable reader discards the connection object, so the next Init calls
            // ConnectReader directly, without Retry.
            if (args.NewState.HasFlag(SCRState.Unavailable))
            {
                mCardReader?.Dispose();
                mCardReader = null;
                IsInitialized = false;
            }
        }

		private void OnInitialisedEventFired(object sender, CardStatusEventArgs args)
		{
			// IsInitialized is cleared only when no card is present; a present card leaves the
			// current state as it is.
			bool isPresent = args.State.HasFlag(SCRState.Present);

			if (!isPresent)
			{
				IsInitialized = false;
			}
			mIsCardPresenceDetected = isPresent;
		}


		private void OnCardInsertedEventFired(object sender, CardStatusEventArgs args)
        {
			// A new card needs a fresh session, so the next Init reconnects; subscribers receive
			// this reader as the argument.
			IsInitialized = false;
			mIsCardPresenceDetected = true;
			SmartCardInsertCallback?.Invoke(this);
		}

        private void OnCardRemovedEventFired(object sender, CardStatusEventArgs args)
        {
            // Removal marks the card absent and forces reinitialisation before the removal
            // subscribers are called.
            IsInitialized = false;
			mIsCardPresenceDetected = false;
			SmartCardRemoveCallback?.Invoke(this);
		}
    }
}
