/*
 * Plain data holder pairing a product's name with its price.
 */
namespace ValveEnt
{
	public class Product
	{
		public string Name { get; set; }
		public double Price { get; set; }
	}
}
