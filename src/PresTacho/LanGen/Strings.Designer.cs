namespace PresTacho.LanGen {
    
    
    /// <summary>
    ///  Class loading translation during runtime.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }

        /// <summary>
        ///  Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PresTacho.LanGen.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Overrides the current thread's CurrentUICulture property for all
        ///  resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AIStructureName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString323(), resourceCulture);
            }
        }
        
        public static string AIStructureNameRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString324(), resourceCulture);
            }
        }
        
        public static string AIToStringName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString325(), resourceCulture);
            }
        }
        
        public static string AITypeName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString326(), resourceCulture);
            }
        }
        
        public static string AITypeNameRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString327(), resourceCulture);
            }
        }
        
        public static string ALPARStatus0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString328(), resourceCulture);
            }
        }
        
        public static string ALPARStatus1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString329(), resourceCulture);
            }
        }
        
        public static string ALPARStatus2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString330(), resourceCulture);
            }
        }
        
        public static string ALPARStatus3 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString331(), resourceCulture);
            }
        }
        
        public static string ALPARStatusName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString332(), resourceCulture);
            }
        }
        
        public static string ApplicationName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString117(), resourceCulture);
            }
        }
        
        public static string ArchiveLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString333(), resourceCulture);
            }
        }
        
        public static string AuthErrorLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString334(), resourceCulture);
            }
        }
        
        public static string AuthSuperUserErrorBody {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString335(), resourceCulture);
            }
        }
        
        public static string CardCIAddress {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString133(), resourceCulture);
            }
        }
        
        public static string CardCICardExpiryDate {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString336(), resourceCulture);
            }
        }
        
        public static string CardCICardIssuingAuthorityName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString131(), resourceCulture);
            }
        }
        
        public static string CardCICardNumber {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString130(), resourceCulture);
            }
        }
        
        public static string CardCICardValidtyBegin {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString337(), resourceCulture);
            }
        }
        
        public static string CardCIHolderFirstNames {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString134(), resourceCulture);
            }
        }
        
        public static string CardCIHolderSurname {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString135(), resourceCulture);
            }
        }
        
        public static string CardCIName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString132(), resourceCulture);
            }
        }
        
        public static string CardCTRLChangeLanguageToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString338(), resourceCulture);
            }
        }
        
        public static string CardCTRLCountry {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString339(), resourceCulture);
            }
        }
        
        public static string CardCTRLTitle {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString340(), resourceCulture);
            }
        }
        
        public static string CardStructureVersion0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString341(), resourceCulture);
            }
        }
        
        public static string CardStructureVersion1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString342(), resourceCulture);
            }
        }
        
        public static string CIAddress {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString343(), resourceCulture);
            }
        }
        
        public static string CIAddressRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString344(), resourceCulture);
            }
        }
        
        public static string CICardExpiryDate {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString345(), resourceCulture);
            }
        }
        
        public static string CICardExpiryDateRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString346(), resourceCulture);
            }
        }
        
        public static string CICardHolderPreferredLanguage {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString347(), resourceCulture);
            }
        }
        
        public static string CICardHolderPreferredLanguageRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString348(), resourceCulture);
            }
        }
        
        public static string CICardIssueDate {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString349(), resourceCulture);
            }
        }
        
        public static string CICardIssueDateRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString350(), resourceCulture);
            }
        }
        
        public static string CICardIssuingAuthorityName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString351(), resourceCulture);
            }
        }
        
        public static string CICardIssuingAuthorityNameRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString352(), resourceCulture);
            }
        }
        
        public static string CICardIssuingMemberState {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString353(), resourceCulture);
            }
        }
        
        public static string CICardIssuingMemberStateRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString354(), resourceCulture);
            }
        }
        
        public static string CICardNumber {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString355(), resourceCulture);
            }
        }
        
        public static string CICardNumberRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString356(), resourceCulture);
            }
        }
        
        public static string CICardValidtyBegin {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString357(), resourceCulture);
            }
        }
        
        public static string CICardValidtyBeginRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString358(), resourceCulture);
            }
        }
        
        public static string CIHolderFirstNames {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString359(), resourceCulture);
            }
        }
        
        public static string CIHolderFirstNamesRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString360(), resourceCulture);
            }
        }
        
        public static string CIHolderSurname {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString361(), resourceCulture);
            }
        }
        
        public static string CIHolderSurnameRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString362(), resourceCulture);
            }
        }
        
        public static string CIName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString363(), resourceCulture);
            }
        }
        
        public static string CINameRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString364(), resourceCulture);
            }
        }
        
        public static string CIToStringName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString148(), resourceCulture);
            }
        }
        
        public static string CloseLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString223(), resourceCulture);
            }
        }
        
        public static string ConnectBTNToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString365(), resourceCulture);
            }
        }
        
        public static string ConnectingLabText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString366(), resourceCulture);
            }
        }
        
        public static string ConnectText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString367(), resourceCulture);
            }
        }
        
        public static string CounterReport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString141(), resourceCulture);
            }
        }
        
        public static string CurrentDate {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString140(), resourceCulture);
            }
        }
        
        public static string CutOffVehiclesLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString368(), resourceCulture);
            }
        }
        
        public static string DecryptedDataReport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString139(), resourceCulture);
            }
        }
        
        public static string DevicePickAbortText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString369(), resourceCulture);
            }
        }
        
        public static string DevicePickChooseText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString370(), resourceCulture);
            }
        }
        
        public static string DevicePickRefreshText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString371(), resourceCulture);
            }
        }
        
        public static string DevicePickText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString372(), resourceCulture);
            }
        }
        
        public static string DSRCCTRLColumn1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString373(), resourceCulture);
            }
        }
        
        public static string DSRCCTRLColumn2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString374(), resourceCulture);
            }
        }
        
        public static string DSRCCTRLColumn3 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString375(), resourceCulture);
            }
        }
        
        public static string DumpPathAttention {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString376(), resourceCulture);
            }
        }
        
        public static string DumpPathOk {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString377(), resourceCulture);
            }
        }
        
        public static string DumpPathStop {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString378(), resourceCulture);
            }
        }
        
        public static string EncryptedDataReport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString137(), resourceCulture);
            }
        }
        
        public static string EquipmentType0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString379(), resourceCulture);
            }
        }
        
        public static string EquipmentType1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString380(), resourceCulture);
            }
        }
        
        public static string EquipmentType2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString381(), resourceCulture);
            }
        }
        
        public static string EquipmentType3 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString382(), resourceCulture);
            }
        }
        
        public static string EquipmentType4 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString383(), resourceCulture);
            }
        }
        
        public static string EquipmentType5 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString384(), resourceCulture);
            }
        }
        
        public static string EquipmentType6 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString385(), resourceCulture);
            }
        }
        
        public static string EquipmentType7 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString386(), resourceCulture);
            }
        }
        
        public static string EquipmentType8 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString387(), resourceCulture);
            }
        }
        
        public static string FilterButtonSelectorTooltip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString388(), resourceCulture);
            }
        }
        
        public static string FilterValueLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString239(), resourceCulture);
            }
        }
        
        public static string FullInvalidValueLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString227(), resourceCulture);
            }
        }
        
        public static string HTTPError {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString389(), resourceCulture);
            }
        }
        
        public static string HTTPNameErrorL1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString390(), resourceCulture);
            }
        }
        
        public static string HTTPNameErrorL2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString391(), resourceCulture);
            }
        }
        
        public static string HTTPPortErrorL1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString392(), resourceCulture);
            }
        }
        
        public static string HTTPPortErrorL2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString393(), resourceCulture);
            }
        }
        
        public static string IFAutodetectPort {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString394(), resourceCulture);
            }
        }
        
        public static string IFCanceled {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString395(), resourceCulture);
            }
        }
        
        public static string IFCtrlCancelBTNToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString396(), resourceCulture);
            }
        }
        
        public static string IFCtrlPortName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString397(), resourceCulture);
            }
        }
        
        public static string IFCtrlSerialPortAutoBTNToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString398(), resourceCulture);
            }
        }
        
        public static string IFCtrlSerialPortRefreshBTNToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString399(), resourceCulture);
            }
        }
        
        public static string IFName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString400(), resourceCulture);
            }
        }
        
        public static string IFNo2GenerationCard {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString401(), resourceCulture);
            }
        }
        
        public static string IFNoSCR {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString402(), resourceCulture);
            }
        }
        
        public static string IFNoSmartSard {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString403(), resourceCulture);
            }
        }
        
        public static string IFStatusInitSRC {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString404(), resourceCulture);
            }
        }
        
        public static string IFStatusSearchSRC {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString405(), resourceCulture);
            }
        }
        
        public static string ImageErrorLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString406(), resourceCulture);
            }
        }
        
        public static string IMGFMenuNext {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString407(), resourceCulture);
            }
        }
        
        public static string IMGFMenuSave {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString408(), resourceCulture);
            }
        }
        
        public static string InvalidCodePage {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString243(), resourceCulture);
            }
        }
        
        public static string InvalidDecryptedLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString409(), resourceCulture);
            }
        }
        
        public static string InvalidValueLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString128(), resourceCulture);
            }
        }
        
        public static string ISO639_1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString410(), resourceCulture);
            }
        }
        
        public static string LangChangeDescription {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString411(), resourceCulture);
            }
        }
        
        public static string LanguageChange {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString412(), resourceCulture);
            }
        }
        
        public static string LicenseExceedBody {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString413(), resourceCulture);
            }
        }
        
        public static string LicenseExceedCaption {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString414(), resourceCulture);
            }
        }
        
        public static System.Collections.Generic.Dictionary<string, string> LocalCountryName {
            get {
                return ((System.Collections.Generic.Dictionary<string, string>)(ResourceManager.GetObject(global::App.Strings2.StringTable.GetString279(), resourceCulture)));
            }
        }
        
        public static string ManufacturerCode {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString145(), resourceCulture);
            }
        }
        
        public static string MasterKey {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString146(), resourceCulture);
            }
        }
        
        public static string MenuItemChangeNotification {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString415(), resourceCulture);
            }
        }
        
        public static string MenuItemDisableNotification {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString416(), resourceCulture);
            }
        }
        
        public static string MenuItemEnableNotification {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString417(), resourceCulture);
            }
        }
        
        public static string MenuItemOrderAscending {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString418(), resourceCulture);
            }
        }
        
        public static string MenuItemOrderDescending {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString419(), resourceCulture);
            }
        }
        
        public static string MFConfigurationAddressIPLab {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString420(), resourceCulture);
            }
        }
        
        public static string MFConfigurationConnectToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString421(), resourceCulture);
            }
        }
        
        public static string MFConfigurationPortLab {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString422(), resourceCulture);
            }
        }
        
        public static string MFConnectingFailed {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString423(), resourceCulture);
            }
        }
        
        public static string MFConnectingStart {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString424(), resourceCulture);
            }
        }
        
        public static string MFConnectionQuality0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString425(), resourceCulture);
            }
        }
        
        public static string MFConnectionQuality1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString426(), resourceCulture);
            }
        }
        
        public static string MFConnectionQuality2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString427(), resourceCulture);
            }
        }
        
        public static string MFConnectionQualityName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString428(), resourceCulture);
            }
        }
        
        public static string MFConnectionServerName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString429(), resourceCulture);
            }
        }
        
        public static string MFMainTabControlPage1Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString430(), resourceCulture);
            }
        }
        
        public static string MFMainTabControlPage2Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString431(), resourceCulture);
            }
        }
        
        public static string MFPreselectionSkipHistoryBtn {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString432(), resourceCulture);
            }
        }
        
        public static string MFServerAddToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString433(), resourceCulture);
            }
        }
        
        public static string NotAvailableLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString127(), resourceCulture);
            }
        }
        
        public static string OffLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString434(), resourceCulture);
            }
        }
        
        public static string OnLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString435(), resourceCulture);
            }
        }
        
        public static string ProductionDate {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString143(), resourceCulture);
            }
        }
        
        public static string Raport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString118(), resourceCulture);
            }
        }
        
        public static string RefreshingLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString436(), resourceCulture);
            }
        }
        
        public static string RefreshingLabelTooltip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString437(), resourceCulture);
            }
        }
        
        public static string RSEConnectionLostCaption {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString438(), resourceCulture);
            }
        }
        
        public static string RSEConnectionLostText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString439(), resourceCulture);
            }
        }
        
        public static string RSEStatus0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString440(), resourceCulture);
            }
        }
        
        public static string RSEStatus1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString441(), resourceCulture);
            }
        }
        
        public static string RSEStatus2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString442(), resourceCulture);
            }
        }
        
        public static string RSEStatus3 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString443(), resourceCulture);
            }
        }
        
        public static string RSEStatus4 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString444(), resourceCulture);
            }
        }
        
        public static string RSEStatusLabText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString445(), resourceCulture);
            }
        }
        
        public static string RSEStatusName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString446(), resourceCulture);
            }
        }
        
        public static string RTM10Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString447(), resourceCulture);
            }
        }
        
        public static string RTM10Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString448(), resourceCulture);
            }
        }
        
        public static string RTM11Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString449(), resourceCulture);
            }
        }
        
        public static string RTM11Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString450(), resourceCulture);
            }
        }
        
        public static string RTM12CommonText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString451(), resourceCulture);
            }
        }
        
        public static string RTM12Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString452(), resourceCulture);
            }
        }
        
        public static string RTM12Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString453(), resourceCulture);
            }
        }
        
        public static string RTM13Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString454(), resourceCulture);
            }
        }
        
        public static string RTM13Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString455(), resourceCulture);
            }
        }
        
        public static string RTM14Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString456(), resourceCulture);
            }
        }
        
        public static string RTM14Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString457(), resourceCulture);
            }
        }
        
        public static string RTM15Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString458(), resourceCulture);
            }
        }
        
        public static string RTM15Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString459(), resourceCulture);
            }
        }
        
        public static string RTM16Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString460(), resourceCulture);
            }
        }
        
        public static string RTM16Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString461(), resourceCulture);
            }
        }
        
        public static string RTM17Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString462(), resourceCulture);
            }
        }
        
        public static string RTM17Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString463(), resourceCulture);
            }
        }
        
        public static string RTM18Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString464(), resourceCulture);
            }
        }
        
        public static string RTM18Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString465(), resourceCulture);
            }
        }
        
        public static string RTM19Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString466(), resourceCulture);
            }
        }
        
        public static string RTM19Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString467(), resourceCulture);
            }
        }
        
        public static string RTM1Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString468(), resourceCulture);
            }
        }
        
        public static string RTM1Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString469(), resourceCulture);
            }
        }
        
        public static string RTM20Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString470(), resourceCulture);
            }
        }
        
        public static string RTM20FullDescription {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString471(), resourceCulture);
            }
        }
        
        public static string RTM21Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString472(), resourceCulture);
            }
        }
        
        public static string RTM22Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString473(), resourceCulture);
            }
        }
        
        public static string RTM22FullDescription {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString474(), resourceCulture);
            }
        }
        
        public static string RTM23Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString475(), resourceCulture);
            }
        }
        
        public static string RTM23FullDescription {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString476(), resourceCulture);
            }
        }
        
        public static string RTM24Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString477(), resourceCulture);
            }
        }
        
        public static string RTM25Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString478(), resourceCulture);
            }
        }
        
        public static string RTM2Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString479(), resourceCulture);
            }
        }
        
        public static string RTM2Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString480(), resourceCulture);
            }
        }
        
        public static string RTM3Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString481(), resourceCulture);
            }
        }
        
        public static string RTM3Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString482(), resourceCulture);
            }
        }
        
        public static string RTM4Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString483(), resourceCulture);
            }
        }
        
        public static string RTM4Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString484(), resourceCulture);
            }
        }
        
        public static string RTM5Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString485(), resourceCulture);
            }
        }
        
        public static string RTM5Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString486(), resourceCulture);
            }
        }
        
        public static string RTM6Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString487(), resourceCulture);
            }
        }
        
        public static string RTM6Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString488(), resourceCulture);
            }
        }
        
        public static string RTM7Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString489(), resourceCulture);
            }
        }
        
        public static string RTM7Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString490(), resourceCulture);
            }
        }
        
        public static string RTM8Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString491(), resourceCulture);
            }
        }
        
        public static string RTM8Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString492(), resourceCulture);
            }
        }
        
        public static string RTM9Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString493(), resourceCulture);
            }
        }
        
        public static string RTM9Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString494(), resourceCulture);
            }
        }
        
        public static string RTMAnalizeDateValueOK {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString495(), resourceCulture);
            }
        }
        
        public static string RTMAnalizeRTM12Dict0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString496(), resourceCulture);
            }
        }
        
        public static string RTMAnalizeRTM12Dict1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString497(), resourceCulture);
            }
        }
        
        public static string RTMAnalizeRTM12Dict2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString498(), resourceCulture);
            }
        }
        
        public static string RTMAnalizeRTM12Dict3 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString499(), resourceCulture);
            }
        }
        
        public static string RTMAnalizeRTM12Dict4 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString500(), resourceCulture);
            }
        }
        
        public static string RTMAnalizeRTM12Dict5 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString501(), resourceCulture);
            }
        }
        
        public static string RTMAnalizeRTM12Dict6 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString502(), resourceCulture);
            }
        }
        
        public static string RTMAnalizeRTM12Dict7 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString503(), resourceCulture);
            }
        }
        
        public static string RTMCheckMode0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString504(), resourceCulture);
            }
        }
        
        public static string RTMCheckMode1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString505(), resourceCulture);
            }
        }
        
        public static string RTMCheckMode2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString506(), resourceCulture);
            }
        }
        
        public static string RTMCheckModeGraphTooltip0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString236(), resourceCulture);
            }
        }
        
        public static string RTMCheckModeGraphTooltip1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString237(), resourceCulture);
            }
        }
        
        public static string RTMCheckModeGraphTooltip2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString238(), resourceCulture);
            }
        }
        
        public static string RTMCheckModeRaport0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString507(), resourceCulture);
            }
        }
        
        public static string RTMCheckModeRaport1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString508(), resourceCulture);
            }
        }
        
        public static string RTMCheckModeRaport2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString509(), resourceCulture);
            }
        }
        
        public static string RTMDataReport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString147(), resourceCulture);
            }
        }
        
        public static string RTMLastTenDays {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString241(), resourceCulture);
            }
        }
        
        public static string RTMStatus0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString286(), resourceCulture);
            }
        }
        
        public static string RTMStatus1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString285(), resourceCulture);
            }
        }
        
        public static string RTMStatus2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString284(), resourceCulture);
            }
        }
        
        public static string SaveLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString224(), resourceCulture);
            }
        }
        
        public static string SCRStatusLabText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString510(), resourceCulture);
            }
        }
        
        public static string SecurityDataReport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString138(), resourceCulture);
            }
        }
        
        public static string SerialNumber {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString142(), resourceCulture);
            }
        }
        
        public static string SettingsNotificationLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString511(), resourceCulture);
            }
        }
        
        public static string SettingsNotificationPlayAlertTooltip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString512(), resourceCulture);
            }
        }
        
        public static string SettingsNotificationPlayStopTooltip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString513(), resourceCulture);
            }
        }
        
        public static string SignatureReport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString120(), resourceCulture);
            }
        }
        
        public static string StopProgramMSGL1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString514(), resourceCulture);
            }
        }
        
        public static string StopProgramMSGL2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString515(), resourceCulture);
            }
        }
        
        public static string StopProgramOnLoadCardTypeL1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString516(), resourceCulture);
            }
        }
        
        public static string StopProgramOnLoadCardTypeL2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString517(), resourceCulture);
            }
        }
        
        public static string StopProgramOnLoadL1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString518(), resourceCulture);
            }
        }
        
        public static string StopProgramOnLoadL2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString519(), resourceCulture);
            }
        }
        
        public static string TimestampDiffErrorBody {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString520(), resourceCulture);
            }
        }
        
        public static string TimestampDiffErrorLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString521(), resourceCulture);
            }
        }
        
        public static string TotalVehiclesLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString522(), resourceCulture);
            }
        }
        
        public static string ValueFalse {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString125(), resourceCulture);
            }
        }
        
        public static string ValueTrue {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString126(), resourceCulture);
            }
        }
        
        public static string VehicleConfirmed {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString283(), resourceCulture);
            }
        }
        
        public static string VehicleNotConfirmed {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString282(), resourceCulture);
            }
        }
        
        public static string VehicleStopCrtlSoundDisable {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString523(), resourceCulture);
            }
        }
        
        public static string VehicleStopCrtlSoundEnable {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString524(), resourceCulture);
            }
        }
        
        public static string VehicleViewColumn1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString316(), resourceCulture);
            }
        }
        
        public static string VehicleViewColumn2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString318(), resourceCulture);
            }
        }
        
        public static string VehicleViewColumn3 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString314(), resourceCulture);
            }
        }
        
        public static string VehicleViewColumn4 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString319(), resourceCulture);
            }
        }
        
        public static string VehicleViewColumn5 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString315(), resourceCulture);
            }
        }
        
        public static string VehicleViewColumn6 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString317(), resourceCulture);
            }
        }
        
        public static string VehicleViewColumn7 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString313(), resourceCulture);
            }
        }
        
        public static string VersionPLCLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString525(), resourceCulture);
            }
        }
        
        public static string ViewMenuCancel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString526(), resourceCulture);
            }
        }
        
        public static string ViewMenuConfirm {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString280(), resourceCulture);
            }
        }
        
        public static string ViewMenuDelete {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString281(), resourceCulture);
            }
        }
    }
}
