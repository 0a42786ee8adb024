// Stand-in for the Amazon in-app purchasing SDK (not the vendor's code): the receipt of a completed purchase.
public class AmazonReceipt
{
	public string sku;

	public override string ToString()
	{
		return "receipt of " + sku;
	}
}
