namespace PresTacho.LanGen {
    
    
    /// <summary>
    ///  Class loading translation during runtime.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager jh;
        
        private static global::System.Globalization.CultureInfo jI;
        
        internal Strings() {
        }

        /// <summary>
        ///  Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(jh, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PresTacho.LanGen.Strings", typeof(Strings).Assembly);
                    jh = temp;
                }
                return jh;
            }
        }
        
        /// <summary>
        ///  Overrides the current thread's CurrentUICulture property for all
        ///  resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return jI;
            }
            set {
                jI = value;
            }
        }
        
        public static string AIStructureName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString323(), jI);
            }
        }
        
        public static string AIStructureNameRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString324(), jI);
            }
        }
        
        public static string AIToStringName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString325(), jI);
            }
        }
        
        public static string AITypeName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString326(), jI);
            }
        }
        
        public static string AITypeNameRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString327(), jI);
            }
        }
        
        public static string ALPARStatus0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString328(), jI);
            }
        }
        
        public static string ALPARStatus1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString329(), jI);
            }
        }
        
        public static string ALPARStatus2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString330(), jI);
            }
        }
        
        public static string ALPARStatus3 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString331(), jI);
            }
        }
        
        public static string ALPARStatusName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString332(), jI);
            }
        }
        
        public static string ApplicationName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString117(), jI);
            }
        }
        
        public static string ArchiveLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString333(), jI);
            }
        }
        
        public static string AuthErrorLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString334(), jI);
            }
        }
        
        public static string AuthSuperUserErrorBody {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString335(), jI);
            }
        }
        
        public static string CardCIAddress {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString133(), jI);
            }
        }
        
        public static string CardCICardExpiryDate {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString336(), jI);
            }
        }
        
        public static string CardCICardIssuingAuthorityName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString131(), jI);
            }
        }
        
        public static string CardCICardNumber {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString130(), jI);
            }
        }
        
        public static string CardCICardValidtyBegin {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString337(), jI);
            }
        }
        
        public static string CardCIHolderFirstNames {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString134(), jI);
            }
        }
        
        public static string CardCIHolderSurname {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString135(), jI);
            }
        }
        
        public static string CardCIName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString132(), jI);
            }
        }
        
        public static string CardCTRLChangeLanguageToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString338(), jI);
            }
        }
        
        public static string CardCTRLCountry {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString339(), jI);
            }
        }
        
        public static string CardCTRLTitle {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString340(), jI);
            }
        }
        
        public static string CardStructureVersion0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString341(), jI);
            }
        }
        
        public static string CardStructureVersion1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString342(), jI);
            }
        }
        
        public static string CIAddress {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString343(), jI);
            }
        }
        
        public static string CIAddressRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString344(), jI);
            }
        }
        
        public static string CICardExpiryDate {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString345(), jI);
            }
        }
        
        public static string CICardExpiryDateRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString346(), jI);
            }
        }
        
        public static string CICardHolderPreferredLanguage {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString347(), jI);
            }
        }
        
        public static string CICardHolderPreferredLanguageRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString348(), jI);
            }
        }
        
        public static string CICardIssueDate {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString349(), jI);
            }
        }
        
        public static string CICardIssueDateRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString350(), jI);
            }
        }
        
        public static string CICardIssuingAuthorityName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString351(), jI);
            }
        }
        
        public static string CICardIssuingAuthorityNameRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString352(), jI);
            }
        }
        
        public static string CICardIssuingMemberState {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString353(), jI);
            }
        }
        
        public static string CICardIssuingMemberStateRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString354(), jI);
            }
        }
        
        public static string CICardNumber {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString355(), jI);
            }
        }
        
        public static string CICardNumberRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString356(), jI);
            }
        }
        
        public static string CICardValidtyBegin {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString357(), jI);
            }
        }
        
        public static string CICardValidtyBeginRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString358(), jI);
            }
        }
        
        public static string CIHolderFirstNames {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString359(), jI);
            }
        }
        
        public static string CIHolderFirstNamesRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString360(), jI);
            }
        }
        
        public static string CIHolderSurname {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString361(), jI);
            }
        }
        
        public static string CIHolderSurnameRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString362(), jI);
            }
        }
        
        public static string CIName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString363(), jI);
            }
        }
        
        public static string CINameRaport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString364(), jI);
            }
        }
        
        public static string CIToStringName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString148(), jI);
            }
        }
        
        public static string CloseLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString223(), jI);
            }
        }
        
        public static string ConnectBTNToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString365(), jI);
            }
        }
        
        public static string ConnectingLabText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString366(), jI);
            }
        }
        
        public static string ConnectText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString367(), jI);
            }
        }
        
        public static string CounterReport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString141(), jI);
            }
        }
        
        public static string CurrentDate {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString140(), jI);
            }
        }
        
        public static string CutOffVehiclesLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString368(), jI);
            }
        }
        
        public static string DecryptedDataReport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString139(), jI);
            }
        }
        
        public static string DevicePickAbortText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString369(), jI);
            }
        }
        
        public static string DevicePickChooseText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString370(), jI);
            }
        }
        
        public static string DevicePickRefreshText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString371(), jI);
            }
        }
        
        public static string DevicePickText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString372(), jI);
            }
        }
        
        public static string DSRCCTRLColumn1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString373(), jI);
            }
        }
        
        public static string DSRCCTRLColumn2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString374(), jI);
            }
        }
        
        public static string DSRCCTRLColumn3 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString375(), jI);
            }
        }
        
        public static string DumpPathAttention {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString376(), jI);
            }
        }
        
        public static string DumpPathOk {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString377(), jI);
            }
        }
        
        public static string DumpPathStop {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString378(), jI);
            }
        }
        
        public static string EncryptedDataReport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString137(), jI);
            }
        }
        
        public static string EquipmentType0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString379(), jI);
            }
        }
        
        public static string EquipmentType1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString380(), jI);
            }
        }
        
        public static string EquipmentType2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString381(), jI);
            }
        }
        
        public static string EquipmentType3 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString382(), jI);
            }
        }
        
        public static string EquipmentType4 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString383(), jI);
            }
        }
        
        public static string EquipmentType5 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString384(), jI);
            }
        }
        
        public static string EquipmentType6 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString385(), jI);
            }
        }
        
        public static string EquipmentType7 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString386(), jI);
            }
        }
        
        public static string EquipmentType8 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString387(), jI);
            }
        }
        
        public static string FilterButtonSelectorTooltip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString388(), jI);
            }
        }
        
        public static string FilterValueLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString239(), jI);
            }
        }
        
        public static string FullInvalidValueLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString227(), jI);
            }
        }
        
        public static string HTTPError {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString389(), jI);
            }
        }
        
        public static string HTTPNameErrorL1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString390(), jI);
            }
        }
        
        public static string HTTPNameErrorL2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString391(), jI);
            }
        }
        
        public static string HTTPPortErrorL1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString392(), jI);
            }
        }
        
        public static string HTTPPortErrorL2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString393(), jI);
            }
        }
        
        public static string IFAutodetectPort {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString394(), jI);
            }
        }
        
        public static string IFCanceled {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString395(), jI);
            }
        }
        
        public static string IFCtrlCancelBTNToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString396(), jI);
            }
        }
        
        public static string IFCtrlPortName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString397(), jI);
            }
        }
        
        public static string IFCtrlSerialPortAutoBTNToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString398(), jI);
            }
        }
        
        public static string IFCtrlSerialPortRefreshBTNToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString399(), jI);
            }
        }
        
        public static string IFName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString400(), jI);
            }
        }
        
        public static string IFNo2GenerationCard {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString401(), jI);
            }
        }
        
        public static string IFNoSCR {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString402(), jI);
            }
        }
        
        public static string IFNoSmartSard {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString403(), jI);
            }
        }
        
        public static string IFStatusInitSRC {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString404(), jI);
            }
        }
        
        public static string IFStatusSearchSRC {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString405(), jI);
            }
        }
        
        public static string ImageErrorLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString406(), jI);
            }
        }
        
        public static string IMGFMenuNext {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString407(), jI);
            }
        }
        
        public static string IMGFMenuSave {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString408(), jI);
            }
        }
        
        public static string InvalidCodePage {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString243(), jI);
            }
        }
        
        public static string InvalidDecryptedLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString409(), jI);
            }
        }
        
        public static string InvalidValueLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString128(), jI);
            }
        }
        
        public static string ISO639_1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString410(), jI);
            }
        }
        
        public static string LangChangeDescription {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString411(), jI);
            }
        }
        
        public static string LanguageChange {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString412(), jI);
            }
        }
        
        public static string LicenseExceedBody {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString413(), jI);
            }
        }
        
        public static string LicenseExceedCaption {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString414(), jI);
            }
        }
        
        public static System.Collections.Generic.Dictionary<string, string> LocalCountryName {
            get {
                return ((System.Collections.Generic.Dictionary<string, string>)(ResourceManager.GetObject(global::App.Strings2.StringTable.GetString279(), jI)));
            }
        }
        
        public static string ManufacturerCode {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString145(), jI);
            }
        }
        
        public static string MasterKey {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString146(), jI);
            }
        }
        
        public static string MenuItemChangeNotification {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString415(), jI);
            }
        }
        
        public static string MenuItemDisableNotification {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString416(), jI);
            }
        }
        
        public static string MenuItemEnableNotification {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString417(), jI);
            }
        }
        
        public static string MenuItemOrderAscending {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString418(), jI);
            }
        }
        
        public static string MenuItemOrderDescending {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString419(), jI);
            }
        }
        
        public static string MFConfigurationAddressIPLab {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString420(), jI);
            }
        }
        
        public static string MFConfigurationConnectToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString421(), jI);
            }
        }
        
        public static string MFConfigurationPortLab {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString422(), jI);
            }
        }
        
        public static string MFConnectingFailed {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString423(), jI);
            }
        }
        
        public static string MFConnectingStart {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString424(), jI);
            }
        }
        
        public static string MFConnectionQuality0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString425(), jI);
            }
        }
        
        public static string MFConnectionQuality1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString426(), jI);
            }
        }
        
        public static string MFConnectionQuality2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString427(), jI);
            }
        }
        
        public static string MFConnectionQualityName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString428(), jI);
            }
        }
        
        public static string MFConnectionServerName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString429(), jI);
            }
        }
        
        public static string MFMainTabControlPage1Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString430(), jI);
            }
        }
        
        public static string MFMainTabControlPage2Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString431(), jI);
            }
        }
        
        public static string MFPreselectionSkipHistoryBtn {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString432(), jI);
            }
        }
        
        public static string MFServerAddToolTip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString433(), jI);
            }
        }
        
        public static string NotAvailableLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString127(), jI);
            }
        }
        
        public static string OffLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString434(), jI);
            }
        }
        
        public static string OnLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString435(), jI);
            }
        }
        
        public static string ProductionDate {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString143(), jI);
            }
        }
        
        public static string Raport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString118(), jI);
            }
        }
        
        public static string RefreshingLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString436(), jI);
            }
        }
        
        public static string RefreshingLabelTooltip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString437(), jI);
            }
        }
        
        public static string RSEConnectionLostCaption {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString438(), jI);
            }
        }
        
        public static string RSEConnectionLostText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString439(), jI);
            }
        }
        
        public static string RSEStatus0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString440(), jI);
            }
        }
        
        public static string RSEStatus1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString441(), jI);
            }
        }
        
        public static string RSEStatus2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString442(), jI);
            }
        }
        
        public static string RSEStatus3 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString443(), jI);
            }
        }
        
        public static string RSEStatus4 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString444(), jI);
            }
        }
        
        public static string RSEStatusLabText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString445(), jI);
            }
        }
        
        public static string RSEStatusName {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString446(), jI);
            }
        }
        
        public static string RTM10Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString447(), jI);
            }
        }
        
        public static string RTM10Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString448(), jI);
            }
        }
        
        public static string RTM11Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString449(), jI);
            }
        }
        
        public static string RTM11Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString450(), jI);
            }
        }
        
        public static string RTM12CommonText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString451(), jI);
            }
        }
        
        public static string RTM12Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString452(), jI);
            }
        }
        
        public static string RTM12Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString453(), jI);
            }
        }
        
        public static string RTM13Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString454(), jI);
            }
        }
        
        public static string RTM13Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString455(), jI);
            }
        }
        
        public static string RTM14Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString456(), jI);
            }
        }
        
        public static string RTM14Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString457(), jI);
            }
        }
        
        public static string RTM15Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString458(), jI);
            }
        }
        
        public static string RTM15Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString459(), jI);
            }
        }
        
        public static string RTM16Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString460(), jI);
            }
        }
        
        public static string RTM16Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString461(), jI);
            }
        }
        
        public static string RTM17Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString462(), jI);
            }
        }
        
        public static string RTM17Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString463(), jI);
            }
        }
        
        public static string RTM18Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString464(), jI);
            }
        }
        
        public static string RTM18Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString465(), jI);
            }
        }
        
        public static string RTM19Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString466(), jI);
            }
        }
        
        public static string RTM19Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString467(), jI);
            }
        }
        
        public static string RTM1Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString468(), jI);
            }
        }
        
        public static string RTM1Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString469(), jI);
            }
        }
        
        public static string RTM20Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString470(), jI);
            }
        }
        
        public static string RTM20FullDescription {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString471(), jI);
            }
        }
        
        public static string RTM21Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString472(), jI);
            }
        }
        
        public static string RTM22Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString473(), jI);
            }
        }
        
        public static string RTM22FullDescription {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString474(), jI);
            }
        }
        
        public static string RTM23Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString475(), jI);
            }
        }
        
        public static string RTM23FullDescription {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString476(), jI);
            }
        }
        
        public static string RTM24Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString477(), jI);
            }
        }
        
        public static string RTM25Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString478(), jI);
            }
        }
        
        public static string RTM2Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString479(), jI);
            }
        }
        
        public static string RTM2Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString480(), jI);
            }
        }
        
        public static string RTM3Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString481(), jI);
            }
        }
        
        public static string RTM3Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString482(), jI);
            }
        }
        
        public static string RTM4Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString483(), jI);
            }
        }
        
        public static string RTM4Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString484(), jI);
            }
        }
        
        public static string RTM5Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString485(), jI);
            }
        }
        
        public static string RTM5Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString486(), jI);
            }
        }
        
        public static string RTM6Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString487(), jI);
            }
        }
        
        public static string RTM6Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString488(), jI);
            }
        }
        
        public static string RTM7Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString489(), jI);
            }
        }
        
        public static string RTM7Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString490(), jI);
            }
        }
        
        public static string RTM8Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString491(), jI);
            }
        }
        
        public static string RTM8Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString492(), jI);
            }
        }
        
        public static string RTM9Description {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString493(), jI);
            }
        }
        
        public static string RTM9Name {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString494(), jI);
            }
        }
        
        public static string RTMAnalizeDateValueOK {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString495(), jI);
            }
        }
        
        public static string RTMAnalizeRTM12Dict0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString496(), jI);
            }
        }
        
        public static string RTMAnalizeRTM12Dict1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString497(), jI);
            }
        }
        
        public static string RTMAnalizeRTM12Dict2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString498(), jI);
            }
        }
        
        public static string RTMAnalizeRTM12Dict3 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString499(), jI);
            }
        }
        
        public static string RTMAnalizeRTM12Dict4 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString500(), jI);
            }
        }
        
        public static string RTMAnalizeRTM12Dict5 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString501(), jI);
            }
        }
        
        public static string RTMAnalizeRTM12Dict6 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString502(), jI);
            }
        }
        
        public static string RTMAnalizeRTM12Dict7 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString503(), jI);
            }
        }
        
        public static string RTMCheckMode0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString504(), jI);
            }
        }
        
        public static string RTMCheckMode1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString505(), jI);
            }
        }
        
        public static string RTMCheckMode2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString506(), jI);
            }
        }
        
        public static string RTMCheckModeGraphTooltip0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString236(), jI);
            }
        }
        
        public static string RTMCheckModeGraphTooltip1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString237(), jI);
            }
        }
        
        public static string RTMCheckModeGraphTooltip2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString238(), jI);
            }
        }
        
        public static string RTMCheckModeRaport0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString507(), jI);
            }
        }
        
        public static string RTMCheckModeRaport1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString508(), jI);
            }
        }
        
        public static string RTMCheckModeRaport2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString509(), jI);
            }
        }
        
        public static string RTMDataReport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString147(), jI);
            }
        }
        
        public static string RTMLastTenDays {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString241(), jI);
            }
        }
        
        public static string RTMStatus0 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString286(), jI);
            }
        }
        
        public static string RTMStatus1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString285(), jI);
            }
        }
        
        public static string RTMStatus2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString284(), jI);
            }
        }
        
        public static string SaveLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString224(), jI);
            }
        }
        
        public static string SCRStatusLabText {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString510(), jI);
            }
        }
        
        public static string SecurityDataReport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString138(), jI);
            }
        }
        
        public static string SerialNumber {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString142(), jI);
            }
        }
        
        public static string SettingsNotificationLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString511(), jI);
            }
        }
        
        public static string SettingsNotificationPlayAlertTooltip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString512(), jI);
            }
        }
        
        public static string SettingsNotificationPlayStopTooltip {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString513(), jI);
            }
        }
        
        public static string SignatureReport {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString120(), jI);
            }
        }
        
        public static string StopProgramMSGL1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString514(), jI);
            }
        }
        
        public static string StopProgramMSGL2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString515(), jI);
            }
        }
        
        public static string StopProgramOnLoadCardTypeL1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString516(), jI);
            }
        }
        
        public static string StopProgramOnLoadCardTypeL2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString517(), jI);
            }
        }
        
        public static string StopProgramOnLoadL1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString518(), jI);
            }
        }
        
        public static string StopProgramOnLoadL2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString519(), jI);
            }
        }
        
        public static string TimestampDiffErrorBody {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString520(), jI);
            }
        }
        
        public static string TimestampDiffErrorLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString521(), jI);
            }
        }
        
        public static string TotalVehiclesLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString522(), jI);
            }
        }
        
        public static string ValueFalse {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString125(), jI);
            }
        }
        
        public static string ValueTrue {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString126(), jI);
            }
        }
        
        public static string VehicleConfirmed {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString283(), jI);
            }
        }
        
        public static string VehicleNotConfirmed {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString282(), jI);
            }
        }
        
        public static string VehicleStopCrtlSoundDisable {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString523(), jI);
            }
        }
        
        public static string VehicleStopCrtlSoundEnable {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString524(), jI);
            }
        }
        
        public static string VehicleViewColumn1 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString316(), jI);
            }
        }
        
        public static string VehicleViewColumn2 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString318(), jI);
            }
        }
        
        public static string VehicleViewColumn3 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString314(), jI);
            }
        }
        
        public static string VehicleViewColumn4 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString319(), jI);
            }
        }
        
        public static string VehicleViewColumn5 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString315(), jI);
            }
        }
        
        public static string VehicleViewColumn6 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString317(), jI);
            }
        }
        
        public static string VehicleViewColumn7 {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString313(), jI);
            }
        }
        
        public static string VersionPLCLabel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString525(), jI);
            }
        }
        
        public static string ViewMenuCancel {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString526(), jI);
            }
        }
        
        public static string ViewMenuConfirm {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString280(), jI);
            }
        }
        
        public static string ViewMenuDelete {
            get {
                return ResourceManager.GetString(global::App.Strings2.StringTable.GetString281(), jI);
            }
        }
    }
}
