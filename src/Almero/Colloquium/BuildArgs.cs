using Almero.Colloquium.Messaging;

namespace Almero.Colloquium
{
	/// <summary>
	///     Аргументы для создания объекта <see cref="Client{T1,T2}" />
	/// </summary>
	/// <typeparam name="T1">Тип аргумента для метода Send* клиента</typeparam>
	/// <typeparam name="T2">Тип результата для метода Receive клиента</typeparam>
	public class BuildArgs<T1, T2>
		where T1 : class
		where T2 : class
	{
		/// <summary>
		///     Билдер пакетов пакетов.
		/// </summary>
		public IMessageFactory<T1, T2> MessageFactory { get; set; }

		/// <summary>
		///     Сериализатор запросов от клиента.
		/// </summary>
		public ISerializer<T1> RequestSerializer { get; set; }

		/// <summary>
		///     Сериализатор ответов для клиента.
		/// </summary>
		public ISerializer<T2> ResponseSerializer { get; set; }
	}
}
