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
        public static PopupContent contentPurchuaseFail;
        public static PopupContent contentPurchuaseSuccess;
        public static PopupContent contentPurchuaseAlreadyDone; 
        //purchase

        //restore
        public static PopupContent restoreFail;
        public static PopupContent restoreSuccess;
        //restore

        //init
        public static PopupContent storeNotReady;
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
