/*
 * Contract for types whose value can be lowered by a float amount.
 */
namespace ProgressBar.Utils
{
	public interface IDecrementable
	{
		void DecrementValue(float dec);
	}
}
