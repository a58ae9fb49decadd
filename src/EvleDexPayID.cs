// The products on sale; the pay id goes to the pay SDK and comes back in its answer.
public enum EvleDexPayID {
	ProductAdsAndCoin = 1,
	ProductCoin,
	ProductCoinM,
	ProductCoinMM,
	ProductCoinMMM,
	ProductPoliceCruiser,
	ProductOffRoadCar
}
