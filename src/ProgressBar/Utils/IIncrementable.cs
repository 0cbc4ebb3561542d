/*
 * Contract for types whose value can be raised by a float amount.
 */
namespace ProgressBar.Utils
{
	public interface IIncrementable
	{
		void IncrementValue(float inc);
	}
}
