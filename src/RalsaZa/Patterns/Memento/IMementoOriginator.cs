/*
 * Defines a generic originator that captures its state as T and restores it.
 */
namespace RalsaZa.Patterns.Memento
{
		public interface IMementoOriginator<T>
		{
				T CreateMemento();
				void SetMemento(T memento);
		}
}
