namespace PrileRex {
    using System;


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PrileRex.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AccountRecoverFailMessage {
            get {
                return ResourceManager.GetString("AccountRecoverFailMessage", resourceCulture);
            }
        }
        
        public static string AccountRecoverLoadMessage {
            get {
                return ResourceManager.GetString("AccountRecoverLoadMessage", resourceCulture);
            }
        }
        
        public static string AccountRecoverSuccessMessage {
            get {
                return ResourceManager.GetString("AccountRecoverSuccessMessage", resourceCulture);
            }
        }
        
        public static string AccountRecoverTitle {
            get {
                return ResourceManager.GetString("AccountRecoverTitle", resourceCulture);
            }
        }
        
        public static string action_settings {
            get {
                return ResourceManager.GetString("action_settings", resourceCulture);
            }
        }
        
        public static string Advanced {
            get {
                return ResourceManager.GetString("Advanced", resourceCulture);
            }
        }
        
        public static string AdvancedOptions {
            get {
                return ResourceManager.GetString("AdvancedOptions", resourceCulture);
            }
        }
        
        public static string AppLanguage {
            get {
                return ResourceManager.GetString("AppLanguage", resourceCulture);
            }
        }
        
        public static string AssistanceType0 {
            get {
                return ResourceManager.GetString("AssistanceType0", resourceCulture);
            }
        }
        
        public static string AssistanceType1 {
            get {
                return ResourceManager.GetString("AssistanceType1", resourceCulture);
            }
        }
        
        public static string AssistanceType2 {
            get {
                return ResourceManager.GetString("AssistanceType2", resourceCulture);
            }
        }
        
        public static string AssistanceType3 {
            get {
                return ResourceManager.GetString("AssistanceType3", resourceCulture);
            }
        }
        
        public static string AssistanceType4 {
            get {
                return ResourceManager.GetString("AssistanceType4", resourceCulture);
            }
        }
        
        public static string AttachedFilesTpl {
            get {
                return ResourceManager.GetString("AttachedFilesTpl", resourceCulture);
            }
        }
        
        public static string AttachedImageFilesTpl {
            get {
                return ResourceManager.GetString("AttachedImageFilesTpl", resourceCulture);
            }
        }
        
        public static string AttachFile {
            get {
                return ResourceManager.GetString("AttachFile", resourceCulture);
            }
        }
        
        public static string BuySubscription {
            get {
                return ResourceManager.GetString("BuySubscription", resourceCulture);
            }
        }
        
        public static string BuySubscriptionViaPayPal {
            get {
                return ResourceManager.GetString("BuySubscriptionViaPayPal", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string Change {
            get {
                return ResourceManager.GetString("Change", resourceCulture);
            }
        }
        
        public static string ChangePassword {
            get {
                return ResourceManager.GetString("ChangePassword", resourceCulture);
            }
        }
        
        public static string ChangePasswordFailMessage {
            get {
                return ResourceManager.GetString("ChangePasswordFailMessage", resourceCulture);
            }
        }
        
        public static string ChangePasswordLoadMessage {
            get {
                return ResourceManager.GetString("ChangePasswordLoadMessage", resourceCulture);
            }
        }
        
        public static string ChangePasswordSuccessMessage {
            get {
                return ResourceManager.GetString("ChangePasswordSuccessMessage", resourceCulture);
            }
        }
        
        public static string clear_support_form_button_title {
            get {
                return ResourceManager.GetString("clear_support_form_button_title", resourceCulture);
            }
        }
        
        public static string ClickToViewFullMessageTpl {
            get {
                return ResourceManager.GetString("ClickToViewFullMessageTpl", resourceCulture);
            }
        }
        
        public static string close_label {
            get {
                return ResourceManager.GetString("close_label", resourceCulture);
            }
        }
        
        public static string CompanyRightsTpl {
            get {
                return ResourceManager.GetString("CompanyRightsTpl", resourceCulture);
            }
        }
        
        public static string ConfirmNewPassword {
            get {
                return ResourceManager.GetString("ConfirmNewPassword", resourceCulture);
            }
        }
        
        public static string ConfirmPassword {
            get {
                return ResourceManager.GetString("ConfirmPassword", resourceCulture);
            }
        }
        
        public static string ConfirmPasswordLabel {
            get {
                return ResourceManager.GetString("ConfirmPasswordLabel", resourceCulture);
            }
        }
        
        public static string ConnectAutomatically {
            get {
                return ResourceManager.GetString("ConnectAutomatically", resourceCulture);
            }
        }
        
        public static string connected {
            get {
                return ResourceManager.GetString("connected", resourceCulture);
            }
        }
        
        public static string Connecting {
            get {
                return ResourceManager.GetString("Connecting", resourceCulture);
            }
        }
        
        public static string connecting_label {
            get {
                return ResourceManager.GetString("connecting_label", resourceCulture);
            }
        }
        
        public static string ConnectingToTpl {
            get {
                return ResourceManager.GetString("ConnectingToTpl", resourceCulture);
            }
        }
        
        public static string ConnectTpl {
            get {
                return ResourceManager.GetString("ConnectTpl", resourceCulture);
            }
        }
        
        public static string ConnectPrileRex {
            get {
                return ResourceManager.GetString("ConnectPrileRex", resourceCulture);
            }
        }
        
        public static string ContactOurSupportTeam {
            get {
                return ResourceManager.GetString("ContactOurSupportTeam", resourceCulture);
            }
        }
        
        public static string ContactUsHaveFile {
            get {
                return ResourceManager.GetString("ContactUsHaveFile", resourceCulture);
            }
        }
        
        public static string ContactUsSendStatistics {
            get {
                return ResourceManager.GetString("ContactUsSendStatistics", resourceCulture);
            }
        }
        
        public static string ContactUsTpl {
            get {
                return ResourceManager.GetString("ContactUsTpl", resourceCulture);
            }
        }
        
        public static string ContactUsWhatAssistance {
            get {
                return ResourceManager.GetString("ContactUsWhatAssistance", resourceCulture);
            }
        }
        
        public static string ContactUsWhatQuestion {
            get {
                return ResourceManager.GetString("ContactUsWhatQuestion", resourceCulture);
            }
        }
        
        public static string ContactUsWhatUserName {
            get {
                return ResourceManager.GetString("ContactUsWhatUserName", resourceCulture);
            }
        }
        
        public static string DaysLeftTpl {
            get {
                return ResourceManager.GetString("DaysLeftTpl", resourceCulture);
            }
        }
        
        public static string DefinedVpnNameTpl {
            get {
                return ResourceManager.GetString("DefinedVpnNameTpl", resourceCulture);
            }
        }
        
        public static string DetachFile {
            get {
                return ResourceManager.GetString("DetachFile", resourceCulture);
            }
        }
        
        public static string disconnected {
            get {
                return ResourceManager.GetString("disconnected", resourceCulture);
            }
        }
        
        public static string DisconnectingFromTpl {
            get {
                return ResourceManager.GetString("DisconnectingFromTpl", resourceCulture);
            }
        }
        
        public static string DisconnectTpl {
            get {
                return ResourceManager.GetString("DisconnectTpl", resourceCulture);
            }
        }
        
        public static string download_button_label {
            get {
                return ResourceManager.GetString("download_button_label", resourceCulture);
            }
        }
        
        public static string EmailAddressLabel {
            get {
                return ResourceManager.GetString("EmailAddressLabel", resourceCulture);
            }
        }
        
        public static string EmailLabel {
            get {
                return ResourceManager.GetString("EmailLabel", resourceCulture);
            }
        }
        
        public static string EnterCurrentNewPasswords {
            get {
                return ResourceManager.GetString("EnterCurrentNewPasswords", resourceCulture);
            }
        }
        
        public static string EnterEmail {
            get {
                return ResourceManager.GetString("EnterEmail", resourceCulture);
            }
        }
        
        public static string EnterNewPassword {
            get {
                return ResourceManager.GetString("EnterNewPassword", resourceCulture);
            }
        }
        
        public static string EnterPassword {
            get {
                return ResourceManager.GetString("EnterPassword", resourceCulture);
            }
        }
        
        public static string EnterUserName {
            get {
                return ResourceManager.GetString("EnterUserName", resourceCulture);
            }
        }
        
        public static string EntryConnectedTpl {
            get {
                return ResourceManager.GetString("EntryConnectedTpl", resourceCulture);
            }
        }
        
        public static string EntryDisconnectedTpl {
            get {
                return ResourceManager.GetString("EntryDisconnectedTpl", resourceCulture);
            }
        }
        
        public static string EntryReadyTpl {
            get {
                return ResourceManager.GetString("EntryReadyTpl", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string error_server_responce_error {
            get {
                return ResourceManager.GetString("error_server_responce_error", resourceCulture);
            }
        }
        
        public static string ErrorCannotConnectVpnTpl {
            get {
                return ResourceManager.GetString("ErrorCannotConnectVpnTpl", resourceCulture);
            }
        }
        
        public static string ErrorCannotCreateVpnTpl {
            get {
                return ResourceManager.GetString("ErrorCannotCreateVpnTpl", resourceCulture);
            }
        }
        
        public static string ErrorCannotDeleteVpnTpl {
            get {
                return ResourceManager.GetString("ErrorCannotDeleteVpnTpl", resourceCulture);
            }
        }
        
        public static string ErrorCannotDisconnectVpnTpl {
            get {
                return ResourceManager.GetString("ErrorCannotDisconnectVpnTpl", resourceCulture);
            }
        }
        
        public static string ErrorCreateDeleteLaunchTask {
            get {
                return ResourceManager.GetString("ErrorCreateDeleteLaunchTask", resourceCulture);
            }
        }
        
        public static string Expired {
            get {
                return ResourceManager.GetString("Expired", resourceCulture);
            }
        }
        
        public static string FileAttached {
            get {
                return ResourceManager.GetString("FileAttached", resourceCulture);
            }
        }
        
        public static string ForgotUserNameOrPassword {
            get {
                return ResourceManager.GetString("ForgotUserNameOrPassword", resourceCulture);
            }
        }
        
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        public static string GeneralOptions {
            get {
                return ResourceManager.GetString("GeneralOptions", resourceCulture);
            }
        }
        
        public static string GotoExtendSubscription {
            get {
                return ResourceManager.GetString("GotoExtendSubscription", resourceCulture);
            }
        }
        
        public static string help_center_title {
            get {
                return ResourceManager.GetString("help_center_title", resourceCulture);
            }
        }
        
        public static string HelpAndSupport {
            get {
                return ResourceManager.GetString("HelpAndSupport", resourceCulture);
            }
        }
        
        public static string HintAccount {
            get {
                return ResourceManager.GetString("HintAccount", resourceCulture);
            }
        }
        
        public static string HintEmail {
            get {
                return ResourceManager.GetString("HintEmail", resourceCulture);
            }
        }
        
        public static string HintPassword {
            get {
                return ResourceManager.GetString("HintPassword", resourceCulture);
            }
        }
        
        public static string HintUserName {
            get {
                return ResourceManager.GetString("HintUserName", resourceCulture);
            }
        }
        
        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        public static string Insecure {
            get {
                return ResourceManager.GetString("Insecure", resourceCulture);
            }
        }
        
        public static string InstallPrileRexSubscription {
            get {
                return ResourceManager.GetString("InstallPrileRexSubscription", resourceCulture);
            }
        }
        
        public static string InstallPrileRexSubscriptionDescription {
            get {
                return ResourceManager.GetString("InstallPrileRexSubscriptionDescription", resourceCulture);
            }
        }
        
        public static string LanNetwork {
            get {
                return ResourceManager.GetString("LanNetwork", resourceCulture);
            }
        }
        
        public static string LaunchPrileRexTaskDescription {
            get {
                return ResourceManager.GetString("LaunchPrileRexTaskDescription", resourceCulture);
            }
        }
        
        public static string MoreVpns {
            get {
                return ResourceManager.GetString("MoreVpns", resourceCulture);
            }
        }
        
        public static string Na {
            get {
                return ResourceManager.GetString("Na", resourceCulture);
            }
        }
        
        public static string NetworkConnectionsPreferences {
            get {
                return ResourceManager.GetString("NetworkConnectionsPreferences", resourceCulture);
            }
        }
        
        public static string NetworkNa {
            get {
                return ResourceManager.GetString("NetworkNa", resourceCulture);
            }
        }
        
        public static string NetworkPreferences {
            get {
                return ResourceManager.GetString("NetworkPreferences", resourceCulture);
            }
        }
        
        public static string NewAccountHelp {
            get {
                return ResourceManager.GetString("NewAccountHelp", resourceCulture);
            }
        }
        
        public static string NewPasswordLabel {
            get {
                return ResourceManager.GetString("NewPasswordLabel", resourceCulture);
            }
        }
        
        public static string NoFileAttached {
            get {
                return ResourceManager.GetString("NoFileAttached", resourceCulture);
            }
        }
        
        public static string NoSigned {
            get {
                return ResourceManager.GetString("NoSigned", resourceCulture);
            }
        }
        
        public static string NoSubscription {
            get {
                return ResourceManager.GetString("NoSubscription", resourceCulture);
            }
        }
        
        public static string NoVpnConfigured {
            get {
                return ResourceManager.GetString("NoVpnConfigured", resourceCulture);
            }
        }
        
        public static string NoWlanLabel {
            get {
                return ResourceManager.GetString("NoWlanLabel", resourceCulture);
            }
        }
        
        public static string OldPasswordLabel {
            get {
                return ResourceManager.GetString("OldPasswordLabel", resourceCulture);
            }
        }
        
        public static string OpenPrileRexSubscription {
            get {
                return ResourceManager.GetString("OpenPrileRexSubscription", resourceCulture);
            }
        }
        
        public static string OpenWebsiteForPayPal {
            get {
                return ResourceManager.GetString("OpenWebsiteForPayPal", resourceCulture);
            }
        }
        
        public static string OurSupport {
            get {
                return ResourceManager.GetString("OurSupport", resourceCulture);
            }
        }
        
        public static string PasswordLabel {
            get {
                return ResourceManager.GetString("PasswordLabel", resourceCulture);
            }
        }
        
        public static string PleaseSignIn {
            get {
                return ResourceManager.GetString("PleaseSignIn", resourceCulture);
            }
        }
        
        public static string Preferences {
            get {
                return ResourceManager.GetString("Preferences", resourceCulture);
            }
        }
        
        public static string PreferredVpnTypeLabel {
            get {
                return ResourceManager.GetString("PreferredVpnTypeLabel", resourceCulture);
            }
        }
        
        public static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
        
        public static string question_and_answers_label {
            get {
                return ResourceManager.GetString("question_and_answers_label", resourceCulture);
            }
        }
        
        public static string QuitPrileRex {
            get {
                return ResourceManager.GetString("QuitPrileRex", resourceCulture);
            }
        }
        
        public static string RecommendHelp {
            get {
                return ResourceManager.GetString("RecommendHelp", resourceCulture);
            }
        }
        
        public static string ReconnectAutomatically {
            get {
                return ResourceManager.GetString("ReconnectAutomatically", resourceCulture);
            }
        }
        
        public static string recover_button_title {
            get {
                return ResourceManager.GetString("recover_button_title", resourceCulture);
            }
        }
        
        public static string RecoverAccountHelp {
            get {
                return ResourceManager.GetString("RecoverAccountHelp", resourceCulture);
            }
        }
        
        public static string Register {
            get {
                return ResourceManager.GetString("Register", resourceCulture);
            }
        }
        
        public static string RegisterUserFailMessageEmail {
            get {
                return ResourceManager.GetString("RegisterUserFailMessageEmail", resourceCulture);
            }
        }
        
        public static string RegisterUserFailMessageLogin {
            get {
                return ResourceManager.GetString("RegisterUserFailMessageLogin", resourceCulture);
            }
        }
        
        public static string RegisterUserFailTplMessage {
            get {
                return ResourceManager.GetString("RegisterUserFailTplMessage", resourceCulture);
            }
        }
        
        public static string RegisterUserLoadMessage {
            get {
                return ResourceManager.GetString("RegisterUserLoadMessage", resourceCulture);
            }
        }
        
        public static string RegisterUserTitle {
            get {
                return ResourceManager.GetString("RegisterUserTitle", resourceCulture);
            }
        }
        
        public static string remind_label {
            get {
                return ResourceManager.GetString("remind_label", resourceCulture);
            }
        }
        
        public static string ReportTicketFailMessage {
            get {
                return ResourceManager.GetString("ReportTicketFailMessage", resourceCulture);
            }
        }
        
        public static string ReportTicketFailTitle {
            get {
                return ResourceManager.GetString("ReportTicketFailTitle", resourceCulture);
            }
        }
        
        public static string ReportTicketLoadMessage {
            get {
                return ResourceManager.GetString("ReportTicketLoadMessage", resourceCulture);
            }
        }
        
        public static string ReportTicketSuccessMessage {
            get {
                return ResourceManager.GetString("ReportTicketSuccessMessage", resourceCulture);
            }
        }
        
        public static string ReportTicketSuccessTitle {
            get {
                return ResourceManager.GetString("ReportTicketSuccessTitle", resourceCulture);
            }
        }
        
        public static string Secure {
            get {
                return ResourceManager.GetString("Secure", resourceCulture);
            }
        }
        
        public static string select_server_label {
            get {
                return ResourceManager.GetString("select_server_label", resourceCulture);
            }
        }
        
        public static string SelectCountry {
            get {
                return ResourceManager.GetString("SelectCountry", resourceCulture);
            }
        }
        
        public static string server_label {
            get {
                return ResourceManager.GetString("server_label", resourceCulture);
            }
        }
        
        public static string ServiceSubscription {
            get {
                return ResourceManager.GetString("ServiceSubscription", resourceCulture);
            }
        }
        
        public static string ShowCustomVPN {
            get {
                return ResourceManager.GetString("ShowCustomVPN", resourceCulture);
            }
        }
        
        public static string Signed {
            get {
                return ResourceManager.GetString("Signed", resourceCulture);
            }
        }
        
        public static string SignIn {
            get {
                return ResourceManager.GetString("SignIn", resourceCulture);
            }
        }
        
        public static string SignInFailMessage {
            get {
                return ResourceManager.GetString("SignInFailMessage", resourceCulture);
            }
        }
        
        public static string SignInLoadMessage {
            get {
                return ResourceManager.GetString("SignInLoadMessage", resourceCulture);
            }
        }
        
        public static string SignOut {
            get {
                return ResourceManager.GetString("SignOut", resourceCulture);
            }
        }
        
        public static string SignUp {
            get {
                return ResourceManager.GetString("SignUp", resourceCulture);
            }
        }
        
        public static string SignWithYourAccount {
            get {
                return ResourceManager.GetString("SignWithYourAccount", resourceCulture);
            }
        }
        
        public static string software_update_button_title {
            get {
                return ResourceManager.GetString("software_update_button_title", resourceCulture);
            }
        }
        
        public static string software_update_checking_updates_subtitle {
            get {
                return ResourceManager.GetString("software_update_checking_updates_subtitle", resourceCulture);
            }
        }
        
        public static string software_update_up_to_date_subtitle {
            get {
                return ResourceManager.GetString("software_update_up_to_date_subtitle", resourceCulture);
            }
        }
        
        public static string software_update_update_available_subtitle {
            get {
                return ResourceManager.GetString("software_update_update_available_subtitle", resourceCulture);
            }
        }
        
        public static string software_update_window_title {
            get {
                return ResourceManager.GetString("software_update_window_title", resourceCulture);
            }
        }
        
        public static string StartNotification {
            get {
                return ResourceManager.GetString("StartNotification", resourceCulture);
            }
        }
        
        public static string status_disconnecting_label {
            get {
                return ResourceManager.GetString("status_disconnecting_label", resourceCulture);
            }
        }
        
        public static string StatusConnected {
            get {
                return ResourceManager.GetString("StatusConnected", resourceCulture);
            }
        }
        
        public static string StatusConnecting {
            get {
                return ResourceManager.GetString("StatusConnecting", resourceCulture);
            }
        }
        
        public static string StatusDisconnected {
            get {
                return ResourceManager.GetString("StatusDisconnected", resourceCulture);
            }
        }
        
        public static string StatusLabel {
            get {
                return ResourceManager.GetString("StatusLabel", resourceCulture);
            }
        }
        
        public static string Submit {
            get {
                return ResourceManager.GetString("Submit", resourceCulture);
            }
        }
        
        public static string SubscribedUntilMenuTpl {
            get {
                return ResourceManager.GetString("SubscribedUntilMenuTpl", resourceCulture);
            }
        }
        
        public static string Subscription {
            get {
                return ResourceManager.GetString("Subscription", resourceCulture);
            }
        }
        
        public static string SubscriptionExpiredMenuMessage {
            get {
                return ResourceManager.GetString("SubscriptionExpiredMenuMessage", resourceCulture);
            }
        }
        
        public static string SubscriptionExpiredMessage {
            get {
                return ResourceManager.GetString("SubscriptionExpiredMessage", resourceCulture);
            }
        }
        
        public static string SubscriptionValidTpl {
            get {
                return ResourceManager.GetString("SubscriptionValidTpl", resourceCulture);
            }
        }
        
        public static string Success {
            get {
                return ResourceManager.GetString("Success", resourceCulture);
            }
        }
        
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        public static string UseCustomVpnProvider {
            get {
                return ResourceManager.GetString("UseCustomVpnProvider", resourceCulture);
            }
        }
        
        public static string UserNameLabel {
            get {
                return ResourceManager.GetString("UserNameLabel", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string visible_location_label {
            get {
                return ResourceManager.GetString("visible_location_label", resourceCulture);
            }
        }
        
        public static string vpn_type_label {
            get {
                return ResourceManager.GetString("vpn_type_label", resourceCulture);
            }
        }
        
        public static string PrileRexPreferences {
            get {
                return ResourceManager.GetString("PrileRexPreferences", resourceCulture);
            }
        }
        
        public static string WlanLabelTpl {
            get {
                return ResourceManager.GetString("WlanLabelTpl", resourceCulture);
            }
        }
        
        public static string WlanNotSecureNetwork {
            get {
                return ResourceManager.GetString("WlanNotSecureNetwork", resourceCulture);
            }
        }
        
        public static string WlanSecureNetwork {
            get {
                return ResourceManager.GetString("WlanSecureNetwork", resourceCulture);
            }
        }
        
        public static string YouHaveTwoWaysToExtend {
            get {
                return ResourceManager.GetString("YouHaveTwoWaysToExtend", resourceCulture);
            }
        }
    }
}
