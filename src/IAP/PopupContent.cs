using System;

namespace IAP
{
    /// <summary>
    /// Used for making popup message 
    /// </summary>
    [Serializable]
    public class PopupContent
    {
        /// <summary>
        /// Plain serialisable fields so popup texts can be set in the inspector.
        /// </summary>
        public string title;
        public string message;
        /// <summary>
        /// Button labels in display order; the count decides how many buttons are shown.
        /// </summary>
        public string[] buttons;

        //purchase

        public static PopupContent contentPurchuaseQuery = null;
        public static PopupContent contentPurchuaseFail = new PopupContent( "Purchase failed", "The purchase was not completed.", new string[] { "OK" } );
        public static PopupContent contentPurchuaseSuccess = new PopupContent( "Thank you", "Your purchase was successful.", new string[] { "OK" } );
        public static PopupContent contentPurchuaseAlreadyDone = new PopupContent( "Already purchased", "You already own this item.", new string[] { "OK" } ); 
        //purchase

        //restore
        public static PopupContent restoreFail = new PopupContent( "Restore failed", "Your purchases could not be restored.", new string[] { "OK" } );
        public static PopupContent restoreSuccess = new PopupContent( "Purchases restored", "Your purchases have been restored.", new string[] { "OK" } );
        //restore

        //init
        public static PopupContent storeNotReady = new PopupContent( "Store not ready", "The store is not available yet. Please try again later.", new string[] { "OK" } );
        //init
 
        /// <summary>
        /// Create a popup content that can be used to query a YES/NO question.
        /// </summary>
        /// <param name="title">Title of the question popup.</param>
        /// <param name="message">Question body.</param>
        public PopupContent(string title, string message, string[] buttons)
        {
            this.title = title;
            this.message = message;
            this.buttons = buttons;
        }

        /// <summary>
        /// Needed so Unity serialisation can build an empty instance.
        /// </summary>
        public PopupContent()
        {
        }
    }
}
