/*
 * Handles the in-app purchase of the full version through the AppStore wrapper and reports the
 * result in a native alert. A single instance survives scene loads and starts the store in Start.
 * tryToBuyIAP accepts only purchase ID 4 and sends the one store product for it. On a paid result
 * it records the purchase with RecordManager, which is what AdManager checks with hasIAP(4) to
 * hide its ads. The alert texts are picked by the saved language setting.
 */
using UnityEngine;
using System;

/*
    Name: BillingManager
    Date: Sep 10, 2012
    Using:
    
    * BillingManager.Instance.tryToBuyIAP(int IapID);    // how to call it?
    
    
    Version: v1.0    => build code.
*/

public class BillingManager : MonoBehaviour
{
    private static BillingManager instance;
        
    /// <summary>
    /// Store product identifiers; index 0 is the one sold for purchase ID 4.
    /// </summary>
    private static string[] iOS_IAP_IDs = new string[]{ "ohcubefree.fullversion" }; 

    #region MonoBehaviour
        public static BillingManager Instance
        {
            get
            {
                return instance;
            }
            
            // Private, so only Awake assigns it. The first instance is kept across scene loads,
            // and later copies are destroyed at once.
            private set
            {
                if ( null == instance )
                {
                    instance = value;
                    DontDestroyOnLoad( value.gameObject );
                }
                else
                {
                    DestroyImmediate( value.gameObject );
                }
    
            }
        }
        

        void Awake()
        {
            // the first place to call it
            Instance = this;
        }



        // Use this for initialization
        void Start ()
        {
            // Starts the store once for the surviving instance, because duplicates are destroyed
            // in Awake before their Start runs.
            init();
        }

    #endregion

    #region Method
    
        private void init()
        {
            AppStore.Start();
        }
        
        public void tryToBuyIAP( int IapID )
        {
            // Any ID other than 4 has no store product, so it reports failure at once without
            // contacting the store.
            if ( 4 != IapID )
            {
                showPurchaseResult( IapID, false );
                return;
            }
            
            // The callback receives a paid flag and an error text, and only the flag is used.
            // IapID is captured by the delegate, so the result is stored under the requested ID.
            AppStore.Purchase( iOS_IAP_IDs[0], delegate( bool isPaid, string error ) { showPurchaseResult( IapID, isPaid ); } );
        }
        
        private void showPurchaseResult( int IapID, bool isPaid )
        {
            // Only a paid result is saved; a failure shows an alert and leaves the record
            // unchanged.
            if ( isPaid )
            {
                AppStore.ShowAlert( getPurchaseSuccessfulTitle(), getPurchaseSuccessfulDescription(), getOK() );
                RecordManager.Instance.writeIAP( IapID, true );
            }
            else
            {
                AppStore.ShowAlert( getPurchaseFailedTitle(), getPurchaseFaileDescription(), getOK() );
            }
        }
                     
        /// <summary>
        /// Every language case and the default return the same English text, so the alert reads the
        /// same whatever language is saved. A translation goes in its matching case.
        /// </summary>
        private string getPurchaseSuccessfulTitle()
        {
            switch ( RecordManager.Instance.readLanguageSetting() )
            {
                case Language.Chinese_Simple:
                    return "Purchase completed";
                
                case Language.Chinese_Trandition:
                    return "Purchase completed";
                
                case Language.English:
                    return "Purchase completed";
                
                case Language.French:
                    return "Purchase completed";
                
                case Language.German:
                    return "Purchase completed";
                
                case Language.Japanese:
                    return "Purchase completed";
                
                case Language.Korean:
                    return "Purchase completed";
                
                case Language.Portuguese:
                    return "Purchase completed";
                
                case Language.Spanish:
                    return "Purchase completed";
                
                default:
                    return "Purchase completed";
            }
        }

        /// <summary>
        /// Success message body; every case currently returns the same English sentence.
        /// </summary>
        private string getPurchaseSuccessfulDescription()
        {
            switch ( RecordManager.Instance.readLanguageSetting() )
            {
                case Language.Chinese_Simple:
                    return "Congratulations! You can play Oh! Cube full version now!";
                
                case Language.Chinese_Trandition:
                    return "Congratulations! You can play Oh! Cube full version now!";
                
                case Language.English:
                    return "Congratulations! You can play Oh! Cube full version now!";
                
                case Language.French:
                    return "Congratulations! You can play Oh! Cube full version now!";
                
                case Language.German:
                    return "Congratulations! You can play Oh! Cube full version now!";
                
                case Language.Japanese:
                    return "Congratulations! You can play Oh! Cube full version now!";
                
                case Language.Korean:
                    return "Congratulations! You can play Oh! Cube full version now!";
                
                case Language.Portuguese:
                    return "Congratulations! You can play Oh! Cube full version now!";
                
                case Language.Spanish:
                    return "Congratulations! You can play Oh! Cube full version now!";
                
                default:
                    return "Congratulations! You can play Oh! Cube full version now!";
            }
        }
                    
        /// <summary>
        /// Failure alert title; every case returns the same English text.
        /// </summary>
        private string getPurchaseFailedTitle()
        {
            switch ( RecordManager.Instance.readLanguageSetting() )
            {
                case Language.Chinese_Simple:
                    return "Purchase Failed";
                
                case Language.Chinese_Trandition:
                    return "Purchase Failed";
                
                case Language.English:
                    return "Purchase Failed";
                
                case Language.French:
                    return "Purchase Failed";
                
                case Language.German:
                    return "Purchase Failed";
                
                case Language.Japanese:
                    return "Purchase Failed";
                
                case Language.Korean:
                    return "Purchase Failed";
                
                case Language.Portuguese:
                    return "Purchase Failed";
                
                case Language.Spanish:
                    return "Purchase Failed";
                
                default:
                    return "Purchase Failed";
            }
        }

        /// <summary>
        /// Failure message body; every case returns the same English sentence.
        /// </summary>
        private string getPurchaseFaileDescription()
        {
            switch ( RecordManager.Instance.readLanguageSetting() )
            {
                case Language.Chinese_Simple:
                    return "Sorry, your purchase can not be completed.";
                
                case Language.Chinese_Trandition:
                    return "Sorry, your purchase can not be completed.";
                
                case Language.English:
                    return "Sorry, your purchase can not be completed.";
                
                case Language.French:
                    return "Sorry, your purchase can not be completed.";
                
                case Language.German:
                    return "Sorry, your purchase can not be completed.";
                
                case Language.Japanese:
                    return "Sorry, your purchase can not be completed.";
                
                case Language.Korean:
                    return "Sorry, your purchase can not be completed.";
                
                case Language.Portuguese:
                    return "Sorry, your purchase can not be completed.";
                
                case Language.Spanish:
                    return "Sorry, your purchase can not be completed.";
                
                default:
                    return "Sorry, your purchase can not be completed.";
            }
        }
    
        /// <summary>
        /// Label for the alert's single button, the same for every language case.
        /// </summary>
        private string getOK()
        {
            switch ( RecordManager.Instance.readLanguageSetting() )
            {
                case Language.Chinese_Simple:
                    return "OK";
                
                case Language.Chinese_Trandition:
                    return "OK";
                
                case Language.English:
                    return "OK";
                
                case Language.French:
                    return "OK";
                
                case Language.German:
                    return "OK";
                
                case Language.Japanese:
                    return "OK";
                
                case Language.Korean:
                    return "OK";
                
                case Language.Portuguese:
                    return "OK";
                
                case Language.Spanish:
                    return "OK";
                
                default:
                    return "OK";
            }
        }
        #endregion
}
