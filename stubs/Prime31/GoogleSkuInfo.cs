// Stand-in for Prime31's GoogleSkuInfo: the store details of one product (the game reads none).
public class GoogleSkuInfo
{
}
