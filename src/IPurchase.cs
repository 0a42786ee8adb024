/// <summary>
/// The store calls the game makes through the platform's IAP component (PatternIAP's subclasses).
/// </summary>
public interface IPurchase {
	void setStoreCallback(GenericCallback callback);
	void connectStore(bool gameStart);
	void buyLicense(int productIndex);
	bool restoreLicense();
	void disconnectStore();
}
