/*
 * Exchanges the current swap data of two units. The first unit's data is held so it survives the
 * first Swap call.
 */
namespace Norvelix
{
    public class SwapController
    {
        public void SetSwap<T>(ISwappablePuzzleUnit<T> unit1, ISwappablePuzzleUnit<T> unit2)
        {
            var hold = unit1.GetCurSwap();
            unit1.Swap(unit2.GetCurSwap());
            unit2.Swap(hold);
        }
    }
}
