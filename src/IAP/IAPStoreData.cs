using System.Collections.Generic;

namespace IAP
{
    /// <summary>
    /// Conatains all easily exposed parameters regarding IAP Store.
    /// Any such parameter should be added here.
    /// </summary>
    public static class IAPStoreData
    {
        /// <summary>
        /// How much you gain for buying a consumable pack.
        /// </summary>
        public static readonly Dictionary<IAPItemID, int> consumablePackSize = new Dictionary<IAPItemID, int>(){
            {IAPItemID.Crash5__blockes, 5},
            {IAPItemID.Crash20_blockes, 20}
        };
        
        /// <summary>
        /// Keyed by name; its entries are filled elsewhere.
        /// </summary>
        public static readonly Dictionary<string, PopupContent> popupQuestions = new Dictionary<string, PopupContent>();
        /// <summary>
        /// Star counts required per vehicle item; items not listed here have no entry.
        /// </summary>
        public static readonly Dictionary<IAPItemID, int> starRequirements = new Dictionary<IAPItemID, int>(){
            {IAPItemID.VehicleUaz, 10},
            {IAPItemID.VehicleZil131, 20},
            {IAPItemID.VehicleZiu682, 30},
            {IAPItemID.VehicleDodge, 30},
            {IAPItemID.VehicleZil130, 30}
        };
    }
}
