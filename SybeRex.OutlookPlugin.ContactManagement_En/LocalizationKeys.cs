/*
 * Names the language-pack entries that the main window reads, each as a constant whose value
 * equals its identifier. Because these are consts, their values are compiled into every calling
 * assembly, so changing a string requires rebuilding those callers. A lookup matches only when the
 * string is exactly the same as the key in the pack.
 */
namespace SybeRex.OutlookPlugin.ContactManagement_En
{
    /// <summary>
    /// Keys of the language pack that the main window reads; each key is its own name.
    /// </summary>
    public static class LocalizationKeys
    {
        /// <summary>
        /// The CMPlus keys come in pairs, such as CMPlusCorrectRegistrationMsg with
        /// CMPlusCorrectRegistrationTitle, one for the message and one for its title.
        /// </summary>
        public const string CMPlusCorrectRegistrationMsg = "CMPlusCorrectRegistrationMsg";
        public const string CMPlusCorrectRegistrationTitle = "CMPlusCorrectRegistrationTitle";
        public const string CMPlusIncorrectRegistrationMsg = "CMPlusIncorrectRegistrationMsg";
        public const string CMPlusIncorrectRegistrationTitle = "CMPlusIncorrectRegistrationTitle";
        public const string CMPlusInitializationDataFailedMsg = "CMPlusInitializationDataFailedMsg";
        public const string CMPlusInitializationDataFailedTitle = "CMPlusInitializationDataFailedTitle";
        public const string CMPlusInitializationDataMsg = "CMPlusInitializationDataMsg";
        public const string CMPlusInitializationDataSucMsg = "CMPlusInitializationDataSucMsg";
        public const string CMPlusInitializationDataSucTitle = "CMPlusInitializationDataSucTitle";
        public const string CMPlusInitializationDataTitle = "CMPlusInitializationDataTitle";
        public const string ContactDistForm_Activated = "ContactDistForm_Activated";
        public const string ContactDistForm_Contactus = "ContactDistForm_Contactus";
        public const string ContactDistForm_Reloadingdatas = "ContactDistForm_Reloadingdatas";
        /// <summary>
        /// TabText1 to TabText3 are three separate keys, not an indexed series, so a fourth tab
        /// needs a new constant.
        /// </summary>
        public const string ContactDistForm_TabText1 = "ContactDistForm_TabText1";
        public const string ContactDistForm_TabText2 = "ContactDistForm_TabText2";
        public const string ContactDistForm_TabText3 = "ContactDistForm_TabText3";
        public const string ContactDistForm_TrialInfo = "ContactDistForm_TrialInfo";
        public const string ContactDistForm_WebSite = "ContactDistForm_WebSite";
        /// <summary>
        /// This is a separate key that only begins with ContactDistForm_WebSite; a lookup of that
        /// shorter key does not match it.
        /// </summary>
        public const string ContactDistForm_WebSite_103060QS = "ContactDistForm_WebSite_103060QS";
    }
}
