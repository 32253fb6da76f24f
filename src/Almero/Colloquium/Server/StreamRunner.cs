/*
 * Run starts a long-running task that calls SendOrWait on the shared StreamManager once per Period
 * until Dispose cancels the token; an exception from one call is logged and the loop continues.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using NLog;

namespace Almero.Colloquium.Server
{
	/// <summary>
	/// 	Фоновый цикл, рассылающий подписчикам сообщения очереди <see cref="StreamManager"/>.
	/// </summary>
	internal class StreamRunner : IDisposable
	{
		private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

		private static readonly TimeSpan Period = TimeSpan.FromMilliseconds(10);

		private readonly StreamManager _streamManager;
		private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();

		public StreamRunner(StreamManager streamManager)
		{
			_streamManager = streamManager;
		}

		public void Run()
		{
			var token = _cancellation.Token;
			Task.Factory.StartNew(() =>
			{
				// WaitOne returns true only once the token is cancelled, so each pass first waits
				// up to 10 ms and cancellation ends the loop at the next wait.
				while (!token.WaitHandle.WaitOne(Period))
				{
					try
					{
						_streamManager.SendOrWait();
					}
					catch (Exception e)
					{
						_logger.Warn(e, "Cannot send stream message");
					}
				}
			}, TaskCreationOptions.LongRunning);
		}

		public void Dispose()
		{
			_cancellation.Cancel();
		}
	}
}
