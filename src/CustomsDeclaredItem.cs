/*
 * Describes one declared customs item, with its description, weight, quantity, price and customs
 * value all settable and unchecked.
 */
namespace DortaTia
{
    public class CustomsDeclaredItem
    {
        public string Description { get; set; }
        public decimal Weight { get; set; }

        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal CustomsValue { get; set; }
        public CustomsDeclaredItem()
        {
            //empty constructor
        }
    }
}
