using UnityEngine;
using Soomla.Store;

namespace Soomla.Store
{
    /// <summary>
    /// Soomla store assets: one coin currency and three real-money coin packs, with no goods or
    /// categories.
    /// </summary>
    public class MyShop : IStoreAssets
    {
        //This defines our application virtual currency.
        //To learn more about virtual currencies visit our wiki: (link: https://github.com/soomla/unity3d-store/wiki/Virtual-Currency) to this document.
        //IMPORTANT: If you would like to change the currency names (this is what appears in the market),
        //go to the editor: SoomlaEditor->Market and change the name in iOS settings and the android settings
        //respectively. These settings are configurable.
        //Never change currency item IDs, ever!

        public MyShop()
        {

        }


        /// <summary>
        /// Every pack below credits this currency through the id "currency_coins", so those strings
        /// must match.
        /// </summary>
        public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
"Coin",
"Coin currency",
        "currency_coins"
);

        //This defines our application virtual currency packs. Purchasing these packs is done via the real market. Your name might be different
        //in every market.
        public static VirtualCurrencyPack TWOHUNDREDCOINS = new VirtualCurrencyPack(
"200 Coins",
"A pack of 200 coins",
"200coins",
200,
"currency_coins",
            new PurchaseWithMarket("200coins", .89)
);

        public static VirtualCurrencyPack FIVEHUNDREDCOINS = new VirtualCurrencyPack(
"500 Coins",
"A pack of 500 coins",
"500coins",
500,
"currency_coins",
            new PurchaseWithMarket("500coins", 1.79)
);

        public static VirtualCurrencyPack ONETHOUSANDTWOHUNDREDCOINS = new VirtualCurrencyPack(
"1200 Coins",
"A pack of 1200 coins",
"1200coins",
1200,
"currency_coins",
new PurchaseWithMarket("1200coins", 3.59)
);



        /// <summary>
        /// Soomla compares this number to decide whether stored asset definitions must be
        /// refreshed, so raise it when the definitions change.
        /// </summary>
        public int GetVersion()
        {
            return 0;
        }



        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[] { COIN_CURRENCY };
        }

        public VirtualGood[] GetGoods()
        {
            // Empty arrays rather than null, because there are no goods or categories.
            return new VirtualGood[] { };
        }

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[] { TWOHUNDREDCOINS, FIVEHUNDREDCOINS, ONETHOUSANDTWOHUNDREDCOINS };
        }

        public VirtualCategory[] GetCategories()
        {
            return new VirtualCategory[] { };

        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
