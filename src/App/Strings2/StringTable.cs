namespace App.Strings2
{
    /// <summary>
    /// Texts of the program, one method per entry (same shape as Strings.StringTable), stored plainly.
    /// </summary>
    internal class StringTable
    {
        /// <summary>
        /// Each entry returns a fixed literal. Any text used as a key, pattern, format or font name
        /// has to match its counterpart character for character.
        /// </summary>
        public static string GetString0()
        {
            // The extensions here (.json, .pdf, .jpg, .dll) include the leading dot, so they
            // append to a base name without a separator.
            return ".json";
        }

        public static string GetString1()
        {
            return "NOPERMISSION";
        }

        public static string GetString2()
        {
            return "LIMITEXCEEDS";
        }

        public static string GetString3()
        {
            return "Authenticate";
        }

        public static string GetString4()
        {
            return "Authenticate response received";
        }

        public static string GetString5()
        {
            return "Authenticate response is empty";
        }

        public static string GetString6()
        {
            return "Authenticate error";
        }

        public static string GetString7()
        {
            return "Logout";
        }

        public static string GetString8()
        {
            return "Logout response received";
        }

        public static string GetString9()
        {
            return "Logout error";
        }

        public static string GetString10()
        {
            return "Download data";
        }

        public static string GetString11()
        {
            return "Download data response received";
        }

        public static string GetString12()
        {
            return "Deserializing vehicles";
        }

        public static string GetString13()
        {
            return "Download data error";
        }

        public static string GetString14()
        {
            return "Get images";
        }

        public static string GetString15()
        {
            return "Get images response received";
        }

        public static string GetString16()
        {
            return "Deserializing images";
        }

        public static string GetString17()
        {
            return "Get images response is empty";
        }

        public static string GetString18()
        {
            return "Get images error";
        }

        /// <summary>
        /// Message of the ArgumentException that RangeMath.Clamp throws when Min &gt; Max.
        /// </summary>
        public static string GetString19()
        {
            return "Min cannot be greater than Max";
        }

        public static string GetString20()
        {
            return "h";
        }

        public static string GetString21()
        {
            return "min";
        }

        public static string GetString22()
        {
            return "d";
        }

        /// <summary>
        /// This and the other entries with {0}/{1} are composite format strings. A literal brace
        /// inside one must be doubled as "{{", or string.Format throws a FormatException.
        /// </summary>
        public static string GetString23()
        {
            return "{0} {1}";
        }

        public static string GetString24()
        {
            return " ";
        }

        public static string GetString25()
        {
            return "0 ";
        }

        public static string GetString26()
        {
            return "Collection";
        }

        public static string GetString27()
        {
            return "N";
        }

        public static string GetString28()
        {
            return "N cannot be negative";
        }

        public static string GetString29()
        {
            return "{0} ({1})";
        }

        public static string GetString30()
        {
            return "----------------------------------------";
        }

        public static string GetString31()
        {
            return "$this.Icon";
        }

        public static string GetString32()
        {
            return "License";
        }

        public static string GetString33()
        {
            return "PresTacho";
        }

        /// <summary>
        /// Anchored, case-sensitive match on names that start with the prefix of GetString527 and
        /// end in ".txt". Group 1 is greedy and the last group cannot hold a dot. So
        /// "PresTacho.Licenses.A.B.C.txt" gives group 1 "A.B" and group 2 "C". The doubled
        /// backslashes are C# escapes for the regex "\."; a verbatim string would need single ones.
        /// </summary>
        public static string GetString34()
        {
            return "^PresTacho\\.Licenses\\.(.+)\\.([^.]+)\\.txt$";
        }

        /// <summary>
        /// This name does not match the GetString34 pattern. Its casing differs ("LICENSE" against
        /// "Licenses") and it has too few dot-separated segments.
        /// </summary>
        public static string GetString35()
        {
            return "PresTacho.LICENSE.txt";
        }

        public static string GetString36()
        {
            return "LanguageManager is already initialized";
        }

        public static string GetString37()
        {
            return "s_DefaultThreadCurrentUICulture";
        }

        public static string GetString38()
        {
            return "Language code or display name is already registered";
        }

        /// <summary>
        /// From here each language code is followed by that language's name written in the language
        /// itself. The codes are lower-case two-letter ISO 639-1 values. GetString38 is the message
        /// for a repeated code or name, so both must stay unique across the list.
        /// </summary>
        public static string GetString39()
        {
            return "en";
        }

        public static string GetString40()
        {
            return "English";
        }

        public static string GetString41()
        {
            return "pl";
        }

        public static string GetString42()
        {
            return "Polski";
        }

        public static string GetString43()
        {
            return "de";
        }

        public static string GetString44()
        {
            return "Deutsch";
        }

        public static string GetString45()
        {
            return "fr";
        }

        /// <summary>
        /// The display names in this block contain non-ASCII letters such as ç, Č, ñ and ü. The
        /// file must be saved in an encoding the compiler reads as Unicode, such as UTF-8.
        /// </summary>
        public static string GetString46()
        {
            return "Français";
        }

        public static string GetString47()
        {
            return "es";
        }

        public static string GetString48()
        {
            return "Español";
        }

        public static string GetString49()
        {
            return "it";
        }

        public static string GetString50()
        {
            return "Italiano";
        }

        public static string GetString51()
        {
            return "cs";
        }

        public static string GetString52()
        {
            return "Čeština";
        }

        public static string GetString53()
        {
            return "hu";
        }

        public static string GetString54()
        {
            return "Magyar";
        }

        public static string GetString55()
        {
            return "sr";
        }

        public static string GetString56()
        {
            return "Srpski";
        }

        public static string GetString57()
        {
            return "tr";
        }

        public static string GetString58()
        {
            return "Türkçe";
        }

        /// <summary>
        /// Logger name pattern for the single rule in LogConfig.Configure. "*" matches every
        /// logger.
        /// </summary>
        public static string GetString59()
        {
            return "*";
        }

        /// <summary>
        /// First half of the console layout. GetString61 is rendered directly after it.
        /// </summary>
        public static string GetString60()
        {
            return "${longdate} ${level:uppercase=true} ${logger}";
        }

        /// <summary>
        /// onexception emits its inner text only when the event carries an exception. The space
        /// sits inside "inner=", so plain messages end without a trailing blank.
        /// </summary>
        public static string GetString61()
        {
            return " ${message}${onexception:inner= ${exception:format=tostring}}";
        }

        public static string GetString62()
        {
            return "console";
        }

        /// <summary>
        /// From here to GetString76, entries come in pairs: a JSON property name of the file log,
        /// then the layout that fills it. Renaming a key changes that key in every line written
        /// from then on.
        /// </summary>
        public static string GetString63()
        {
            return "session";
        }

        /// <summary>
        /// Formats the session Guid. With "{0}" the Guid takes its default hyphenated form of
        /// 8-4-4-4-12 hex digits, 36 characters in all.
        /// </summary>
        public static string GetString64()
        {
            return "{0}";
        }

        public static string GetString65()
        {
            return "time";
        }

        /// <summary>
        /// NLog's longdate renders local time as yyyy-MM-dd HH:mm:ss.ffff.
        /// </summary>
        public static string GetString66()
        {
            return "${longdate}";
        }

        public static string GetString67()
        {
            return "level";
        }

        public static string GetString68()
        {
            return "${level:uppercase=true}";
        }

        public static string GetString69()
        {
            return "logger";
        }

        public static string GetString70()
        {
            return "${logger}";
        }

        public static string GetString71()
        {
            return "message";
        }

        public static string GetString72()
        {
            return "${message}";
        }

        public static string GetString73()
        {
            return "exception";
        }

        /// <summary>
        /// format=tostring writes Exception.ToString(), which includes the stack trace and any
        /// inner exceptions.
        /// </summary>
        public static string GetString74()
        {
            return "${exception:format=tostring}";
        }

        public static string GetString75()
        {
            return "thread";
        }

        public static string GetString76()
        {
            return "${threadid}";
        }

        /// <summary>
        /// NLog resolves ${basedir} to the application base directory when writing, not when
        /// LogConfig builds the path.
        /// </summary>
        public static string GetString77()
        {
            return "${basedir}";
        }

        public static string GetString78()
        {
            return "Logs";
        }

        public static string GetString79()
        {
            return "PresTacho.log";
        }

        /// <summary>
        /// NLog replaces {#} in the archive file name. With the date numbering set in LogConfig, it
        /// becomes the archive's date.
        /// </summary>
        public static string GetString80()
        {
            return "PresTacho.{#}.log";
        }

        /// <summary>
        /// Target names that identify these targets inside the NLog configuration.
        /// </summary>
        public static string GetString81()
        {
            return "file";
        }

        public static string GetString82()
        {
            return "deviceComboBox";
        }

        public static string GetString83()
        {
            return "chooseButton";
        }

        public static string GetString84()
        {
            return "Choose";
        }

        public static string GetString85()
        {
            return "abortButton";
        }

        public static string GetString86()
        {
            return "Abort";
        }

        public static string GetString87()
        {
            return "readerPictureBox";
        }

        public static string GetString88()
        {
            return "descriptionLabel";
        }

        public static string GetString89()
        {
            return "Description";
        }

        public static string GetString90()
        {
            return "refreshButton";
        }

        public static string GetString91()
        {
            return "DeviceChooserForm";
        }

        /// <summary>
        /// The leading space lets this follow other text directly. GetString129, GetString136 and
        /// GetString144 work the same way.
        /// </summary>
        public static string GetString92()
        {
            return " v";
        }

        public static string GetString93()
        {
            return "status";
        }

        public static string GetString94()
        {
            return "config";
        }

        public static string GetString95()
        {
            return "diagnostics";
        }

        public static string GetString96()
        {
            // In WinForms resources "$this" denotes the form or control itself. GetString31,
            // "$this.Icon", is therefore its Icon property.
            return "$this";
        }

        public static string GetString97()
        {
            return "Form1";
        }

        public static string GetString98()
        {
            // Resource key of the form "<control name>.<property>", tied to the control name in
            // GetString99. The same pairing holds for GetString183/184, GetString190/191,
            // GetString273/274 and GetString275/276.
            return "Rot.Image";
        }

        public static string GetString99()
        {
            return "Rot";
        }

        public static string GetString100()
        {
            return "imgErrLbl";
        }

        public static string GetString101()
        {
            return "Image could not be loaded";
        }

        public static string GetString102()
        {
            return "pnlErrorPage";
        }

        public static string GetString103()
        {
            return "imgERR";
        }

        public static string GetString104()
        {
            return "ImageViewerForm";
        }

        /// <summary>
        /// Face names returned by PdfFontResolver.ResolveTypeface and compared again in GetFont.
        /// Both sides read these entries, so the two stay in step.
        /// </summary>
        public static string GetString105()
        {
            return "Roboto-Regular";
        }

        public static string GetString106()
        {
            return "Roboto-Bold";
        }

        public static string GetString107()
        {
            return "RobotoMono-Regular";
        }

        /// <summary>
        /// Family names are matched with ordinal, case-sensitive Equals. "Roboto Mono" includes the
        /// space.
        /// </summary>
        public static string GetString108()
        {
            return "Roboto";
        }

        public static string GetString109()
        {
            return "Roboto Mono";
        }

        public static string GetString110()
        {
            return ".";
        }

        /// <summary>
        /// In .NET custom formats ':' is the culture's time separator, while '.' is copied
        /// literally. The output therefore varies with culture unless an invariant culture is
        /// passed. MM is month, mm is minute and HH is 24-hour.
        /// </summary>
        public static string GetString111()
        {
            return "dd.MM.yyyy HH:mm:ss";
        }

        public static string GetString112()
        {
            return "Default";
        }

        public static string GetString113()
        {
            return "Normal";
        }

        public static string GetString114()
        {
            return "Body";
        }

        public static string GetString115()
        {
            return "SectionTitle";
        }

        public static string GetString116()
        {
            return "ClippedBody";
        }

        public static string GetString117()
        {
            return "ApplicationName";
        }

        public static string GetString118()
        {
            return "Raport";
        }

        public static string GetString119()
        {
            return "base64:";
        }

        public static string GetString120()
        {
            return "SignatureReport";
        }

        public static string GetString121()
        {
            return " / ";
        }

        /// <summary>
        /// "RTM{0}" with 5 gives "RTM5". GetString123 with 20 gives "RTM20FullDescription", the
        /// same text as GetString471. GetString124 with 3 gives "RTM3Description", as in
        /// GetString481.
        /// </summary>
        public static string GetString122()
        {
            return "RTM{0}";
        }

        public static string GetString123()
        {
            return "RTM{0}FullDescription";
        }

        public static string GetString124()
        {
            return "RTM{0}Description";
        }

        public static string GetString125()
        {
            return "ValueFalse";
        }

        public static string GetString126()
        {
            return "ValueTrue";
        }

        public static string GetString127()
        {
            return "NotAvailableLabel";
        }

        public static string GetString128()
        {
            return "InvalidValueLabel";
        }

        public static string GetString129()
        {
            return " km/h";
        }

        public static string GetString130()
        {
            return "CardCICardNumber";
        }

        public static string GetString131()
        {
            return "CardCICardIssuingAuthorityName";
        }

        public static string GetString132()
        {
            return "CardCIName";
        }

        public static string GetString133()
        {
            return "CardCIAddress";
        }

        public static string GetString134()
        {
            return "CardCIHolderFirstNames";
        }

        public static string GetString135()
        {
            return "CardCIHolderSurname";
        }

        public static string GetString136()
        {
            return " ({0})";
        }

        public static string GetString137()
        {
            return "EncryptedDataReport";
        }

        public static string GetString138()
        {
            return "SecurityDataReport";
        }

        public static string GetString139()
        {
            return "DecryptedDataReport";
        }

        public static string GetString140()
        {
            return "CurrentDate";
        }

        public static string GetString141()
        {
            return "CounterReport";
        }

        public static string GetString142()
        {
            return "SerialNumber";
        }

        public static string GetString143()
        {
            return "ProductionDate";
        }

        public static string GetString144()
        {
            return " (MMYY)";
        }

        public static string GetString145()
        {
            return "ManufacturerCode";
        }

        public static string GetString146()
        {
            return "MasterKey";
        }

        public static string GetString147()
        {
            return "RTMDataReport";
        }

        public static string GetString148()
        {
            return "CIToStringName";
        }

        /// <summary>
        /// Captures everything before the first colon, so "abc:def" gives "abc". A text without a
        /// colon is captured whole. One that starts with a colon gives an empty group.
        /// </summary>
        public static string GetString149()
        {
            return "^([^:]*)";
        }

        /// <summary>
        /// Ends with a space so the appended text follows it directly.
        /// </summary>
        public static string GetString150()
        {
            return "Unhandled thread exception: ";
        }

        public static string GetString151()
        {
            return "Unhandled exception in {0}: {1}";
        }

        public static string GetString152()
        {
            return ".dll";
        }

        public static string GetString153()
        {
            return " - ";
        }

        public static string GetString154()
        {
            return "I";
        }

        public static string GetString155()
        {
            return "languageComboBox";
        }

        public static string GetString156()
        {
            return "Microsoft Sans Serif";
        }

        public static string GetString157()
        {
            return "flagPictureBox";
        }

        public static string GetString158()
        {
            return "countryLabel";
        }

        public static string GetString159()
        {
            return "PL";
        }

        public static string GetString160()
        {
            return "LanguageChooserForm";
        }

        public static string GetString161()
        {
            return "Language";
        }

        public static string GetString164()
        {
            return "Locations";
        }

        public static string GetString165()
        {
            return "flowLayoutPanelNames";
        }

        public static string GetString177()
        {
            return "Connection quality change failed";
        }

        public static string GetString178()
        {
            return "Saving the active location failed";
        }

        public static string GetString179()
        {
            return "Adding the location failed";
        }

        public static string GetString180()
        {
            return "lblServerName";
        }

        public static string GetString181()
        {
            return "Server name";
        }

        public static string GetString182()
        {
            return "txtKonum";
        }

        public static string GetString183()
        {
            return "btnServersAdd.BackgroundImage";
        }

        public static string GetString184()
        {
            return "btnServersAdd";
        }

        public static string GetString185()
        {
            return "lblSleep";
        }

        public static string GetString186()
        {
            return "Connection quality";
        }

        public static string GetString187()
        {
            return "lblIPAddress";
        }

        public static string GetString188()
        {
            return "IP address";
        }

        public static string GetString189()
        {
            return "cmbSpeed";
        }

        public static string GetString190()
        {
            return "btnConnect.BackgroundImage";
        }

        public static string GetString191()
        {
            return "btnConnect";
        }

        public static string GetString192()
        {
            return "txtPort";
        }

        public static string GetString193()
        {
            return "lblPort";
        }

        public static string GetString194()
        {
            return "Port";
        }

        public static string GetString195()
        {
            return "txtAdress";
        }

        public static string GetString196()
        {
            return "labelx2";
        }

        public static string GetString197()
        {
            return "comboBox2";
        }

        public static string GetString198()
        {
            return "locationViewCTRL1";
        }

        public static string GetString199()
        {
            return "LocationCTRL";
        }

        public static string GetString200()
        {
            return "TALVELIA";
        }

        public static string GetString201()
        {
            return "IXVARO";
        }

        public static string GetString219()
        {
            return "Value is missing";
        }

        public static string GetString220()
        {
            return "tablePanel";
        }

        public static string GetString221()
        {
            return "[";
        }

        public static string GetString222()
        {
            return "]";
        }

        public static string GetString223()
        {
            return "CloseLabel";
        }

        public static string GetString224()
        {
            return "SaveLabel";
        }

        public static string GetString226()
        {
            return "km/h";
        }

        public static string GetString227()
        {
            return "FullInvalidValueLabel";
        }

        public static string GetString228()
        {
            return "No vehicle data";
        }

        public static string GetString229()
        {
            return "Empty vehicle data, reauthenticating";
        }

        public static string GetString230()
        {
            return "Received {0} vehicles";
        }

        public static string GetString231()
        {
            return "Polling vehicles failed";
        }

        public static string GetString232()
        {
            return "Vehicle queue is empty, waiting";
        }

        public static string GetString233()
        {
            return "Vehicle queue signalled";
        }

        public static string GetString234()
        {
            return "Processing {0} vehicles";
        }

        public static string GetString235()
        {
            return "Processing vehicle failed, closing application";
        }

        public static string GetString236()
        {
            return "RTMCheckModeGraphTooltip0";
        }

        public static string GetString237()
        {
            return "RTMCheckModeGraphTooltip1";
        }

        public static string GetString238()
        {
            return "RTMCheckModeGraphTooltip2";
        }

        public static string GetString239()
        {
            return "FilterValueLabel";
        }

        public static string GetString241()
        {
            return "RTMLastTenDays";
        }

        public static string GetString242()
        {
            return "RTM";
        }

        public static string GetString243()
        {
            return "InvalidCodePage";
        }

        /// <summary>
        /// With 3 this gives "RTMAnalizeRTM12Dict3", the text of GetString499. The spelling
        /// "Analize" must stay identical in both places.
        /// </summary>
        public static string GetString244()
        {
            return "RTMAnalizeRTM12Dict{0}";
        }

        public static string GetString245()
        {
            return "rtmViewControl1";
        }

        public static string GetString246()
        {
            return "rtmViewControl2";
        }

        public static string GetString247()
        {
            return "rtmViewControl3";
        }

        public static string GetString248()
        {
            return "rtmViewControl4";
        }

        public static string GetString249()
        {
            return "rtmViewControl5";
        }

        public static string GetString250()
        {
            return "rtmViewControl6";
        }

        public static string GetString251()
        {
            return "rtmViewControl7";
        }

        public static string GetString252()
        {
            return "rtmViewControl8";
        }

        public static string GetString253()
        {
            return "rtmViewControl9";
        }

        public static string GetString254()
        {
            return "rtmViewControl10";
        }

        /// <summary>
        /// GetString540 followed by n, for n from 1 to 25, yields the same names as GetString245
        /// through GetString269.
        /// </summary>
        public static string GetString255()
        {
            return "rtmViewControl11";
        }

        public static string GetString256()
        {
            return "rtmViewControl12";
        }

        public static string GetString257()
        {
            return "rtmViewControl13";
        }

        public static string GetString258()
        {
            return "rtmViewControl14";
        }

        public static string GetString259()
        {
            return "rtmViewControl15";
        }

        public static string GetString260()
        {
            return "rtmViewControl16";
        }

        public static string GetString261()
        {
            return "rtmViewControl17";
        }

        public static string GetString262()
        {
            return "rtmViewControl18";
        }

        public static string GetString263()
        {
            return "rtmViewControl19";
        }

        public static string GetString264()
        {
            return "rtmViewControl20";
        }

        public static string GetString265()
        {
            return "rtmViewControl21";
        }

        public static string GetString266()
        {
            return "rtmViewControl22";
        }

        public static string GetString267()
        {
            return "rtmViewControl23";
        }

        public static string GetString268()
        {
            return "rtmViewControl24";
        }

        public static string GetString269()
        {
            return "rtmViewControl25";
        }

        public static string GetString270()
        {
            return "RtmListView";
        }

        public static string GetString271()
        {
            return "VRN";
        }

        public static string GetString272()
        {
            return "Transit status";
        }

        public static string GetString273()
        {
            return "IconImage.Image";
        }

        public static string GetString274()
        {
            return "IconImage";
        }

        public static string GetString275()
        {
            return "MuteImage.BackgroundImage";
        }

        public static string GetString276()
        {
            return "MuteImage";
        }

        public static string GetString277()
        {
            return "LblTimeLeft";
        }

        public static string GetString278()
        {
            return "TransitSoundIndicator";
        }

        public static string GetString279()
        {
            return "LocalCountryName";
        }

        public static string GetString280()
        {
            return "ViewMenuConfirm";
        }

        public static string GetString281()
        {
            return "ViewMenuDelete";
        }

        public static string GetString282()
        {
            return "VehicleNotConfirmed";
        }

        public static string GetString283()
        {
            return "VehicleConfirmed";
        }

        public static string GetString284()
        {
            return "RTMStatus2";
        }

        public static string GetString285()
        {
            return "RTMStatus1";
        }

        public static string GetString286()
        {
            return "RTMStatus0";
        }

        /// <summary>
        /// ':' follows the culture here as well, as in GetString111. The year-first order sorts
        /// chronologically as text.
        /// </summary>
        public static string GetString287()
        {
            return "yyyy-MM-dd HH:mm:ss";
        }

        public static string GetString288()
        {
            return "Only one row can be selected";
        }

        public static string GetString289()
        {
            return "flowPanel";
        }

        public static string GetString290()
        {
            return "detailGrid";
        }

        public static string GetString291()
        {
            return "Image";
        }

        public static string GetString292()
        {
            return "detailImageColumn";
        }

        public static string GetString293()
        {
            return "Status";
        }

        public static string GetString294()
        {
            return "";
        }

        public static string GetString295()
        {
            return "State";
        }

        public static string GetString296()
        {
            return "detailStatusColumn";
        }

        public static string GetString297()
        {
            return "DateTime";
        }

        public static string GetString298()
        {
            return "Date";
        }

        public static string GetString299()
        {
            return "detailDateColumn";
        }

        public static string GetString300()
        {
            return "DateTimeTacho";
        }

        public static string GetString301()
        {
            return "Tachograph date";
        }

        public static string GetString302()
        {
            return "detailTachoDateColumn";
        }

        public static string GetString303()
        {
            return "Country";
        }

        public static string GetString304()
        {
            return "Code";
        }

        public static string GetString305()
        {
            return "detailCodeColumn";
        }

        public static string GetString306()
        {
            return "Plate";
        }

        public static string GetString307()
        {
            return "detailPlateColumn";
        }

        public static string GetString308()
        {
            return "Confirm";
        }

        public static string GetString309()
        {
            return "Confirmed";
        }

        public static string GetString310()
        {
            return "detailConfirmColumn";
        }

        public static string GetString311()
        {
            return "mainGrid";
        }

        public static string GetString312()
        {
            return "VehicleGridView";
        }

        public static string GetString313()
        {
            return "VehicleViewColumn7";
        }

        public static string GetString314()
        {
            return "VehicleViewColumn3";
        }

        public static string GetString315()
        {
            return "VehicleViewColumn5";
        }

        public static string GetString316()
        {
            return "VehicleViewColumn1";
        }

        public static string GetString317()
        {
            return "VehicleViewColumn6";
        }

        public static string GetString318()
        {
            return "VehicleViewColumn2";
        }

        public static string GetString319()
        {
            return "VehicleViewColumn4";
        }

        public static string GetString323()
        {
            return "AIStructureName";
        }

        public static string GetString324()
        {
            return "AIStructureNameRaport";
        }

        public static string GetString325()
        {
            return "AIToStringName";
        }

        public static string GetString326()
        {
            return "AITypeName";
        }

        public static string GetString327()
        {
            return "AITypeNameRaport";
        }

        public static string GetString328()
        {
            return "ALPARStatus0";
        }

        public static string GetString329()
        {
            return "ALPARStatus1";
        }

        public static string GetString330()
        {
            return "ALPARStatus2";
        }

        public static string GetString331()
        {
            return "ALPARStatus3";
        }

        public static string GetString332()
        {
            return "ALPARStatusName";
        }

        public static string GetString333()
        {
            return "ArchiveLabel";
        }

        public static string GetString334()
        {
            return "AuthErrorLabel";
        }

        public static string GetString335()
        {
            return "AuthSuperUserErrorBody";
        }

        public static string GetString336()
        {
            return "CardCICardExpiryDate";
        }

        public static string GetString337()
        {
            return "CardCICardValidtyBegin";
        }

        public static string GetString338()
        {
            return "CardCTRLChangeLanguageToolTip";
        }

        public static string GetString339()
        {
            return "CardCTRLCountry";
        }

        public static string GetString340()
        {
            return "CardCTRLTitle";
        }

        public static string GetString341()
        {
            return "CardStructureVersion0";
        }

        public static string GetString342()
        {
            return "CardStructureVersion1";
        }

        public static string GetString343()
        {
            return "CIAddress";
        }

        public static string GetString344()
        {
            return "CIAddressRaport";
        }

        public static string GetString345()
        {
            return "CICardExpiryDate";
        }

        public static string GetString346()
        {
            return "CICardExpiryDateRaport";
        }

        public static string GetString347()
        {
            return "CICardHolderPreferredLanguage";
        }

        public static string GetString348()
        {
            return "CICardHolderPreferredLanguageRaport";
        }

        public static string GetString349()
        {
            return "CICardIssueDate";
        }

        public static string GetString350()
        {
            return "CICardIssueDateRaport";
        }

        public static string GetString351()
        {
            return "CICardIssuingAuthorityName";
        }

        public static string GetString352()
        {
            return "CICardIssuingAuthorityNameRaport";
        }

        public static string GetString353()
        {
            return "CICardIssuingMemberState";
        }

        public static string GetString354()
        {
            return "CICardIssuingMemberStateRaport";
        }

        public static string GetString355()
        {
            return "CICardNumber";
        }

        public static string GetString356()
        {
            return "CICardNumberRaport";
        }

        public static string GetString357()
        {
            return "CICardValidtyBegin";
        }

        public static string GetString358()
        {
            return "CICardValidtyBeginRaport";
        }

        public static string GetString359()
        {
            return "CIHolderFirstNames";
        }

        public static string GetString360()
        {
            return "CIHolderFirstNamesRaport";
        }

        public static string GetString361()
        {
            return "CIHolderSurname";
        }

        public static string GetString362()
        {
            return "CIHolderSurnameRaport";
        }

        public static string GetString363()
        {
            return "CIName";
        }

        public static string GetString364()
        {
            return "CINameRaport";
        }

        public static string GetString365()
        {
            return "ConnectBTNToolTip";
        }

        public static string GetString366()
        {
            return "ConnectingLabText";
        }

        public static string GetString367()
        {
            return "ConnectText";
        }

        public static string GetString368()
        {
            return "CutOffVehiclesLabel";
        }

        public static string GetString369()
        {
            return "DevicePickAbortText";
        }

        public static string GetString370()
        {
            return "DevicePickChooseText";
        }

        public static string GetString371()
        {
            return "DevicePickRefreshText";
        }

        public static string GetString372()
        {
            return "DevicePickText";
        }

        public static string GetString373()
        {
            return "DSRCCTRLColumn1";
        }

        public static string GetString374()
        {
            return "DSRCCTRLColumn2";
        }

        public static string GetString375()
        {
            return "DSRCCTRLColumn3";
        }

        public static string GetString376()
        {
            return "DumpPathAttention";
        }

        public static string GetString377()
        {
            return "DumpPathOk";
        }

        public static string GetString378()
        {
            return "DumpPathStop";
        }

        public static string GetString379()
        {
            return "EquipmentType0";
        }

        public static string GetString380()
        {
            return "EquipmentType1";
        }

        public static string GetString381()
        {
            return "EquipmentType2";
        }

        public static string GetString382()
        {
            return "EquipmentType3";
        }

        public static string GetString383()
        {
            return "EquipmentType4";
        }

        public static string GetString384()
        {
            return "EquipmentType5";
        }

        public static string GetString385()
        {
            return "EquipmentType6";
        }

        public static string GetString386()
        {
            return "EquipmentType7";
        }

        public static string GetString387()
        {
            return "EquipmentType8";
        }

        public static string GetString388()
        {
            return "FilterButtonSelectorTooltip";
        }

        public static string GetString389()
        {
            return "HTTPError";
        }

        public static string GetString390()
        {
            return "HTTPNameErrorL1";
        }

        public static string GetString391()
        {
            return "HTTPNameErrorL2";
        }

        public static string GetString392()
        {
            return "HTTPPortErrorL1";
        }

        public static string GetString393()
        {
            return "HTTPPortErrorL2";
        }

        public static string GetString394()
        {
            return "IFAutodetectPort";
        }

        public static string GetString395()
        {
            return "IFCanceled";
        }

        public static string GetString396()
        {
            return "IFCtrlCancelBTNToolTip";
        }

        public static string GetString397()
        {
            return "IFCtrlPortName";
        }

        public static string GetString398()
        {
            return "IFCtrlSerialPortAutoBTNToolTip";
        }

        public static string GetString399()
        {
            return "IFCtrlSerialPortRefreshBTNToolTip";
        }

        public static string GetString400()
        {
            return "IFName";
        }

        public static string GetString401()
        {
            return "IFNo2GenerationCard";
        }

        public static string GetString402()
        {
            return "IFNoSCR";
        }

        public static string GetString403()
        {
            return "IFNoSmartSard";
        }

        public static string GetString404()
        {
            return "IFStatusInitSRC";
        }

        public static string GetString405()
        {
            return "IFStatusSearchSRC";
        }

        public static string GetString406()
        {
            return "ImageErrorLabel";
        }

        public static string GetString407()
        {
            return "IMGFMenuNext";
        }

        public static string GetString408()
        {
            return "IMGFMenuSave";
        }

        public static string GetString409()
        {
            return "InvalidDecryptedLabel";
        }

        public static string GetString410()
        {
            return "ISO639_1";
        }

        public static string GetString411()
        {
            return "LangChangeDescription";
        }

        public static string GetString412()
        {
            return "LanguageChange";
        }

        public static string GetString413()
        {
            return "LicenseExceedBody";
        }

        public static string GetString414()
        {
            return "LicenseExceedCaption";
        }

        public static string GetString415()
        {
            return "MenuItemChangeNotification";
        }

        public static string GetString416()
        {
            return "MenuItemDisableNotification";
        }

        public static string GetString417()
        {
            return "MenuItemEnableNotification";
        }

        public static string GetString418()
        {
            return "MenuItemOrderAscending";
        }

        public static string GetString419()
        {
            return "MenuItemOrderDescending";
        }

        public static string GetString420()
        {
            return "MFConfigurationAddressIPLab";
        }

        public static string GetString421()
        {
            return "MFConfigurationConnectToolTip";
        }

        public static string GetString422()
        {
            return "MFConfigurationPortLab";
        }

        public static string GetString423()
        {
            return "MFConnectingFailed";
        }

        public static string GetString424()
        {
            return "MFConnectingStart";
        }

        public static string GetString425()
        {
            return "MFConnectionQuality0";
        }

        public static string GetString426()
        {
            return "MFConnectionQuality1";
        }

        public static string GetString427()
        {
            return "MFConnectionQuality2";
        }

        public static string GetString428()
        {
            return "MFConnectionQualityName";
        }

        public static string GetString429()
        {
            return "MFConnectionServerName";
        }

        public static string GetString430()
        {
            return "MFMainTabControlPage1Name";
        }

        public static string GetString431()
        {
            return "MFMainTabControlPage2Name";
        }

        public static string GetString432()
        {
            return "MFPreselectionSkipHistoryBtn";
        }

        public static string GetString433()
        {
            return "MFServerAddToolTip";
        }

        public static string GetString434()
        {
            return "OffLabel";
        }

        public static string GetString435()
        {
            return "OnLabel";
        }

        public static string GetString436()
        {
            return "RefreshingLabel";
        }

        public static string GetString437()
        {
            return "RefreshingLabelTooltip";
        }

        public static string GetString438()
        {
            return "RSEConnectionLostCaption";
        }

        public static string GetString439()
        {
            return "RSEConnectionLostText";
        }

        public static string GetString440()
        {
            return "RSEStatus0";
        }

        public static string GetString441()
        {
            return "RSEStatus1";
        }

        public static string GetString442()
        {
            return "RSEStatus2";
        }

        public static string GetString443()
        {
            return "RSEStatus3";
        }

        public static string GetString444()
        {
            return "RSEStatus4";
        }

        public static string GetString445()
        {
            return "RSEStatusLabText";
        }

        public static string GetString446()
        {
            return "RSEStatusName";
        }

        public static string GetString447()
        {
            return "RTM10Description";
        }

        public static string GetString448()
        {
            return "RTM10Name";
        }

        public static string GetString449()
        {
            return "RTM11Description";
        }

        public static string GetString450()
        {
            return "RTM11Name";
        }

        public static string GetString451()
        {
            return "RTM12CommonText";
        }

        public static string GetString452()
        {
            return "RTM12Description";
        }

        public static string GetString453()
        {
            return "RTM12Name";
        }

        public static string GetString454()
        {
            return "RTM13Description";
        }

        public static string GetString455()
        {
            return "RTM13Name";
        }

        public static string GetString456()
        {
            return "RTM14Description";
        }

        public static string GetString457()
        {
            return "RTM14Name";
        }

        public static string GetString458()
        {
            return "RTM15Description";
        }

        public static string GetString459()
        {
            return "RTM15Name";
        }

        public static string GetString460()
        {
            return "RTM16Description";
        }

        public static string GetString461()
        {
            return "RTM16Name";
        }

        public static string GetString462()
        {
            return "RTM17Description";
        }

        public static string GetString463()
        {
            return "RTM17Name";
        }

        public static string GetString464()
        {
            return "RTM18Description";
        }

        public static string GetString465()
        {
            return "RTM18Name";
        }

        public static string GetString466()
        {
            return "RTM19Description";
        }

        public static string GetString467()
        {
            return "RTM19Name";
        }

        public static string GetString468()
        {
            return "RTM1Description";
        }

        public static string GetString469()
        {
            return "RTM1Name";
        }

        public static string GetString470()
        {
            return "RTM20Description";
        }

        public static string GetString471()
        {
            return "RTM20FullDescription";
        }

        public static string GetString472()
        {
            return "RTM21Description";
        }

        public static string GetString473()
        {
            return "RTM22Description";
        }

        public static string GetString474()
        {
            return "RTM22FullDescription";
        }

        public static string GetString475()
        {
            return "RTM23Description";
        }

        public static string GetString476()
        {
            return "RTM23FullDescription";
        }

        public static string GetString477()
        {
            return "RTM24Description";
        }

        public static string GetString478()
        {
            return "RTM25Description";
        }

        public static string GetString479()
        {
            return "RTM2Description";
        }

        public static string GetString480()
        {
            return "RTM2Name";
        }

        public static string GetString481()
        {
            return "RTM3Description";
        }

        public static string GetString482()
        {
            return "RTM3Name";
        }

        public static string GetString483()
        {
            return "RTM4Description";
        }

        public static string GetString484()
        {
            return "RTM4Name";
        }

        public static string GetString485()
        {
            return "RTM5Description";
        }

        public static string GetString486()
        {
            return "RTM5Name";
        }

        public static string GetString487()
        {
            return "RTM6Description";
        }

        public static string GetString488()
        {
            return "RTM6Name";
        }

        public static string GetString489()
        {
            return "RTM7Description";
        }

        public static string GetString490()
        {
            return "RTM7Name";
        }

        public static string GetString491()
        {
            return "RTM8Description";
        }

        public static string GetString492()
        {
            return "RTM8Name";
        }

        public static string GetString493()
        {
            return "RTM9Description";
        }

        public static string GetString494()
        {
            return "RTM9Name";
        }

        public static string GetString495()
        {
            return "RTMAnalizeDateValueOK";
        }

        public static string GetString496()
        {
            return "RTMAnalizeRTM12Dict0";
        }

        public static string GetString497()
        {
            return "RTMAnalizeRTM12Dict1";
        }

        public static string GetString498()
        {
            return "RTMAnalizeRTM12Dict2";
        }

        public static string GetString499()
        {
            return "RTMAnalizeRTM12Dict3";
        }

        public static string GetString500()
        {
            return "RTMAnalizeRTM12Dict4";
        }

        public static string GetString501()
        {
            return "RTMAnalizeRTM12Dict5";
        }

        public static string GetString502()
        {
            return "RTMAnalizeRTM12Dict6";
        }

        public static string GetString503()
        {
            return "RTMAnalizeRTM12Dict7";
        }

        public static string GetString504()
        {
            return "RTMCheckMode0";
        }

        public static string GetString505()
        {
            return "RTMCheckMode1";
        }

        public static string GetString506()
        {
            return "RTMCheckMode2";
        }

        public static string GetString507()
        {
            return "RTMCheckModeRaport0";
        }

        public static string GetString508()
        {
            return "RTMCheckModeRaport1";
        }

        public static string GetString509()
        {
            return "RTMCheckModeRaport2";
        }

        public static string GetString510()
        {
            return "SCRStatusLabText";
        }

        public static string GetString511()
        {
            return "SettingsNotificationLabel";
        }

        public static string GetString512()
        {
            return "SettingsNotificationPlayAlertTooltip";
        }

        public static string GetString513()
        {
            return "SettingsNotificationPlayStopTooltip";
        }

        public static string GetString514()
        {
            return "StopProgramMSGL1";
        }

        public static string GetString515()
        {
            return "StopProgramMSGL2";
        }

        public static string GetString516()
        {
            return "StopProgramOnLoadCardTypeL1";
        }

        public static string GetString517()
        {
            return "StopProgramOnLoadCardTypeL2";
        }

        public static string GetString518()
        {
            return "StopProgramOnLoadL1";
        }

        public static string GetString519()
        {
            return "StopProgramOnLoadL2";
        }

        public static string GetString520()
        {
            return "TimestampDiffErrorBody";
        }

        public static string GetString521()
        {
            return "TimestampDiffErrorLabel";
        }

        public static string GetString522()
        {
            return "TotalVehiclesLabel";
        }

        public static string GetString523()
        {
            return "VehicleStopCrtlSoundDisable";
        }

        public static string GetString524()
        {
            return "VehicleStopCrtlSoundEnable";
        }

        public static string GetString525()
        {
            return "VersionPLCLabel";
        }

        public static string GetString526()
        {
            return "ViewMenuCancel";
        }

        /// <summary>
        /// Resource name prefix that GetString34 also requires at its start.
        /// </summary>
        public static string GetString527()
        {
            return "PresTacho.Licenses.";
        }

        public static string GetString528()
        {
            return "--debug";
        }

        public static string GetString540()
        {
            return "rtmViewControl";
        }

        public static string GetString572()
        {
            return "Reports";
        }

        public static string GetString573()
        {
            return "Dump";
        }

        /// <summary>
        /// Contains no culture-dependent separator and no ':', which Windows file names reject. The
        /// year-first order sorts names chronologically.
        /// </summary>
        public static string GetString574()
        {
            return "yyyy_MM_dd";
        }

        public static string GetString575()
        {
            return "_thumb";
        }

        public static string GetString576()
        {
            return "_2";
        }

        /// <summary>
        /// Anchored check for exactly four dot-separated octets, each 0 to 255. Alternatives run
        /// from 250–255 down to 0–99. "[1-9]?[0-9]" rejects leading zeros, so an octet of "07" or
        /// "256" fails. Three or five octets also fail. The backslashes are C# escapes, as in
        /// GetString34.
        /// </summary>
        public static string GetString577()
        {
            return "^((25[0-5]|2[0-4][0-9]|1[0-9][0-9]|[1-9]?[0-9])\\.){3}(25[0-5]|2[0-4][0-9]|1[0-9][0-9]|[1-9]?[0-9])$";
        }

        /// <summary>
        /// Ends in ": " so the request text follows after the colon.
        /// </summary>
        public static string GetString578()
        {
            return "Processing DSRC request: ";
        }

        /// <summary>
        /// {0} takes the retry value, so 2 gives "Processing DSRC request failed, retry 2".
        /// </summary>
        public static string GetString579()
        {
            return "Processing DSRC request failed, retry {0}";
        }

        public static string GetString580()
        {
            return "Retrying DSRC request: ";
        }

        /// <summary>
        /// Together with GetString582 and GetString583 this reads "... (Encrypted: X, Security:
        /// Y)". GetString584 opens the same bracket and reuses both pieces.
        /// </summary>
        public static string GetString581()
        {
            return "Card could not process vehicle data (Encrypted: ";
        }

        public static string GetString582()
        {
            return ", Security: ";
        }

        public static string GetString583()
        {
            return ")";
        }

        public static string GetString584()
        {
            return "Processing vehicle data failed (Encrypted: ";
        }

        public static string GetString585()
        {
            return "Vehicle data processed";
        }

        public static string GetString586()
        {
            return ".pdf";
        }

        public static string GetString587()
        {
            return "_";
        }

        /// <summary>
        /// Has no ':' or culture-dependent separator, so the output is the same in every culture.
        /// The year-first order sorts chronologically.
        /// </summary>
        public static string GetString588()
        {
            return "yyyyMMdd_HHmmss";
        }

        public static string GetString589()
        {
            return "yyyy-MM-dd";
        }

        /// <summary>
        /// Followed by GetString591, it reads "Card inserted: A, reader: B".
        /// </summary>
        public static string GetString590()
        {
            return "Card inserted: ";
        }

        public static string GetString591()
        {
            return ", reader: ";
        }

        public static string GetString592()
        {
            return "Inserted card could not be read";
        }

        public static string GetString593()
        {
            return "Card removed from reader: ";
        }

        public static string GetString594()
        {
            return "Clock synchronized: {0}";
        }

        public static string GetString620()
        {
            return ".jpg";
        }

        public static string GetString621()
        {
            return "Get application info error";
        }
    }
}
