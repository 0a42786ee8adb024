// Stand-in for the Amazon in-app purchasing SDK (not the vendor's code): an item of the catalogue.
public class AmazonItem
{
	public string sku;
	public string price;
}
