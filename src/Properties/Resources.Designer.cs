namespace Miviro.UniConfig.Properties {
    /// <summary>
    ///   Třída prostředku silného typu pro vyhledávání místně upravovaných řetězců atd.
    /// </summary>
    // Tato třída byla automaticky generována pomocí třídy StronglyTypedResourceBuilder.
    // pomocí nástroje, jako je ResGen nebo Visual Studio.
    // Pokud chcete přidat nebo odebrat člena, upravte soubor .ResX a spusťte aplikaci ResGen
    // s možností /str nebo obnovte sestavení projektu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Vrátí ukládanou instanci ResourceManager použitou touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Miviro.UniConfig.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Přepisuje vlastnost CurrentUICulture aktuálního vlákna pro všechna
        ///   vyhledání prostředků pomocí této třídy silného typu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Zadejte aktivační číslo:.
        /// </summary>
        internal static string ActivationInput {
            get {
                return ResourceManager.GetString("ActivationInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Zrušit.
        /// </summary>
        internal static string BtnCancel {
            get {
                return ResourceManager.GetString("BtnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Ne.
        /// </summary>
        internal static string BtnNo {
            get {
                return ResourceManager.GetString("BtnNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Ok.
        /// </summary>
        internal static string BtnOk {
            get {
                return ResourceManager.GetString("BtnOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Ano.
        /// </summary>
        internal static string BtnYes {
            get {
                return ResourceManager.GetString("BtnYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný CID.
        /// </summary>
        internal static string CID {
            get {
                return ResourceManager.GetString("CID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný CID messages.
        /// </summary>
        internal static string CIDMessages {
            get {
                return ResourceManager.GetString("CIDMessages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Vyčistit aktuální konfiguraci?.
        /// </summary>
        internal static string ClearFormMessage {
            get {
                return ResourceManager.GetString("ClearFormMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný UniConfig.
        /// </summary>
        internal static string CommonWindowTitle {
            get {
                return ResourceManager.GetString("CommonWindowTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Konfigurace byla uložena.
        /// </summary>
        internal static string ConfigIsSaved {
            get {
                return ResourceManager.GetString("ConfigIsSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Save configuration to file?.
        /// </summary>
        internal static string ConfigNotSaved {
            get {
                return ResourceManager.GetString("ConfigNotSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Mazání paměti.
        /// </summary>
        internal static string ConfigRemoving {
            get {
                return ResourceManager.GetString("ConfigRemoving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Ukládání paměti.
        /// </summary>
        internal static string ConfigSaving {
            get {
                return ResourceManager.GetString("ConfigSaving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Kontakt musí mít v případě SMS přenosové cesty uvedeno celé mezinárodní telefonní číslo..
        /// </summary>
        internal static string ContactInformationInvalidValue {
            get {
                return ResourceManager.GetString("ContactInformationInvalidValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Data nahrána.
        /// </summary>
        internal static string DataLoaded {
            get {
                return ResourceManager.GetString("DataLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Zadejte deaktivační číslo:.
        /// </summary>
        internal static string DeaktivationInput {
            get {
                return ResourceManager.GetString("DeaktivationInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Chyba.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Při vytváření konfigurace došlo k chybě.
        /// </summary>
        internal static string ErrorMessageCreateConfiguration {
            get {
                return ResourceManager.GetString("ErrorMessageCreateConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Při nahrávání konfigurace došlo k chybě.
        /// </summary>
        internal static string ErrorMessageLoadConfiguration {
            get {
                return ResourceManager.GetString("ErrorMessageLoadConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Při načítání záložky Konfigurace došlo k chybě.
        /// </summary>
        internal static string ErrorMessageLoadConfigurationPage {
            get {
                return ResourceManager.GetString("ErrorMessageLoadConfigurationPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Při ukládání konfigurace došlo k chybě.
        /// </summary>
        internal static string ErrorMessageSaveConfiguration {
            get {
                return ResourceManager.GetString("ErrorMessageSaveConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Chybný formát telefonního čísla - n-n-nnnnnnnn.
        /// </summary>
        internal static string ErrorPhoneNumValidFormat_cfg {
            get {
                return ResourceManager.GetString("ErrorPhoneNumValidFormat_cfg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Exportovat.
        /// </summary>
        internal static string ExportToFile {
            get {
                return ResourceManager.GetString("ExportToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Soubor již existuje.
        /// </summary>
        internal static string FileAlreadyExists {
            get {
                return ResourceManager.GetString("FileAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Vybraný soubor již existuje. Chcete jej přepsat?.
        /// </summary>
        internal static string FileExists {
            get {
                return ResourceManager.GetString("FileExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Vybraný soubor je již používán jiným programem. Vyberte prosím jiný..
        /// </summary>
        internal static string FileIsUsed {
            get {
                return ResourceManager.GetString("FileIsUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Desítky sekund mohou uplynout, než se zařízení do začátku vrátí a ukáže, že se s ním může komunikovat.\n\nDalší postup si pak vyberete sami..
        /// </summary>
        internal static string FlashingFirmwareResponseMessage {
            get {
                return ResourceManager.GetString("FlashingFirmwareResponseMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Nahrávání FW bylo úspěšně dokončeno..
        /// </summary>
        internal static string FlashingIsComplete {
            get {
                return ResourceManager.GetString("FlashingIsComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný GPRS.
        /// </summary>
        internal static string GPRS {
            get {
                return ResourceManager.GetString("GPRS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Inputs.
        /// </summary>
        internal static string Inputs {
            get {
                return ResourceManager.GetString("Inputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Položka musí být vyplněna.
        /// </summary>
        internal static string ItemMustBeFilled {
            get {
                return ResourceManager.GetString("ItemMustBeFilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Lan.
        /// </summary>
        internal static string LAN {
            get {
                return ResourceManager.GetString("LAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Nahrávání konfigurace bylo úspěšně dokončeno..
        /// </summary>
        internal static string LoadConfigurationIsComplete {
            get {
                return ResourceManager.GetString("LoadConfigurationIsComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Seznam ID voleb bude ze zařízení vymazán a&lt;br&gt;data z paměti i z formuláře budou nahrazena daty načtenými ze zařízení.&lt;br&gt;Pokračovat?.
        /// </summary>
        internal static string LoadConfigurationWarningMessage {
            get {
                return ResourceManager.GetString("LoadConfigurationWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Deska musí být připravena pro BSL! CPU musí obsahovat bytovou konstatntu D8 na adrese 0x6639 a následujících 8 adresách.&lt;br&gt;&lt;br&gt;Nahrání může trvat i několik minut.&lt;br&gt; Pokud jej chcete zastavit, odpojte nabíječku a baterii, až se zobrazí výzva.&lt;br&gt; V opačném případě není doporučeno činit jakákoliv manipulace&lt;br&gt; s periferií během nahrávání FW..
        /// </summary>
        internal static string LoadFirmwareWarningMessage {
            get {
                return ResourceManager.GetString("LoadFirmwareWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Data se načítají..
        /// </summary>
        internal static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Minuty.
        /// </summary>
        internal static string Minutes {
            get {
                return ResourceManager.GetString("Minutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Obsah musí mít délku 12 znaků..
        /// </summary>
        internal static string NeplatnaDelkaTextu {
            get {
                return ResourceManager.GetString("NeplatnaDelkaTextu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Obsah musí mít délku 12 znaků..
        /// </summary>
        internal static string NeplatnáDélkaTextu {
            get {
                return ResourceManager.GetString("NeplatnáDélkaTextu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Hodnota není platná..
        /// </summary>
        internal static string NeplatnaHodnota {
            get {
                return ResourceManager.GetString("NeplatnaHodnota", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný PGM1.
        /// </summary>
        internal static string PGM1 {
            get {
                return ResourceManager.GetString("PGM1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný PGM2.
        /// </summary>
        internal static string PGM2 {
            get {
                return ResourceManager.GetString("PGM2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný ID telefonu.
        /// </summary>
        internal static string PhoneId {
            get {
                return ResourceManager.GetString("PhoneId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Telefonní číslo musí být v daném formátu..
        /// </summary>
        internal static string PhoneNumInvalidValueOrFormat {
            get {
                return ResourceManager.GetString("PhoneNumInvalidValueOrFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Programovatelný.
        /// </summary>
        internal static string Programmable {
            get {
                return ResourceManager.GetString("Programmable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Impulsní.
        /// </summary>
        internal static string Pulse {
            get {
                return ResourceManager.GetString("Pulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Chcete nahrát firmware?&lt;br&gt; &lt;br&gt; *** DŮLEŽITÉ ***&lt;br&gt; Neúspěšné nahrání může trvale poškodit desku elektroniky!. Po připojení USB nabíjení nemusí fungovat.
        /// </summary>
        internal static string ReallyFlashingFW {
            get {
                return ResourceManager.GetString("ReallyFlashingFW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Seznam ID voleb bude ze zařízení vymazán a&lt;br&gt;data z paměti i z formuláře budou nahrazena daty načtenými ze zařízení.&lt;br&gt;Pokračovat?.
        /// </summary>
        internal static string ReallyLoadConfiguration {
            get {
                return ResourceManager.GetString("ReallyLoadConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Data z paměti zařízení budou vymazána a&lt;br&gt;data z paměti i z formuláře budou nahrazena daty zapsanými do zařízení. &lt;br&gt;Pokračovat?.
        /// </summary>
        internal static string ReallyUploadConfiguration {
            get {
                return ResourceManager.GetString("ReallyUploadConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Konfigurace byla úspěšně uložena do zařízení..
        /// </summary>
        internal static string SaveConfigurationIsComplete {
            get {
                return ResourceManager.GetString("SaveConfigurationIsComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Zařízení se vrací do startovacího režimu. Zařízení zůstane krátce (radově desítky sekund) nedosažitelné.
        /// </summary>
        internal static string SaveConfigurationResponseMessage {
            get {
                return ResourceManager.GetString("SaveConfigurationResponseMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Uložení  do zařízení proběhlo úspěšné. Potvrďte, prosím, tuto informaci a poté se provede uložení konfigurace do souboru..
        /// </summary>
        internal static string SaveConfigurationToDeviceIsComplete {
            get {
                return ResourceManager.GetString("SaveConfigurationToDeviceIsComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Vteřiny.
        /// </summary>
        internal static string Seconds {
            get {
                return ResourceManager.GetString("Seconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný s. (jednotka udávající délku pulsu).
        /// </summary>
        internal static string sen {
            get {
                return ResourceManager.GetString("sen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Potvrzovací kód při vzdáleném ovládání nebude vyžadován.
        /// </summary>
        internal static string SendReqestOff {
            get {
                return ResourceManager.GetString("SendReqestOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Potvrzovací kód při vzdáleném ovládání bude vyžadován..
        /// </summary>
        internal static string SendReqestOn {
            get {
                return ResourceManager.GetString("SendReqestOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Okruh.
        /// </summary>
        internal static string Serial {
            get {
                return ResourceManager.GetString("Serial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Nastavit.
        /// </summary>
        internal static string SetOutput {
            get {
                return ResourceManager.GetString("SetOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Smr.
        /// </summary>
        internal static string SMR {
            get {
                return ResourceManager.GetString("SMR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Mobil.
        /// </summary>
        internal static string SMS {
            get {
                return ResourceManager.GetString("SMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný s (jednotka udávající délku času).
        /// </summary>
        internal static string sn {
            get {
                return ResourceManager.GetString("sn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Chyba.
        /// </summary>
        internal static string StateError {
            get {
                return ResourceManager.GetString("StateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Nízká.
        /// </summary>
        internal static string StateOff {
            get {
                return ResourceManager.GetString("StateOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Vysoká.
        /// </summary>
        internal static string StateOn {
            get {
                return ResourceManager.GetString("StateOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Direct.
        /// </summary>
        internal static string STX23 {
            get {
                return ResourceManager.GetString("STX23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Without.
        /// </summary>
        internal static string SXS26 {
            get {
                return ResourceManager.GetString("SXS26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Tel 112.
        /// </summary>
        internal static string Tel42 {
            get {
                return ResourceManager.GetString("Tel42", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Hodiny musí mít nastaven následující formát:.
        /// </summary>
        internal static string TimeHasToBeInFormat {
            get {
                return ResourceManager.GetString("TimeHasToBeInFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Neznámý.
        /// </summary>
        internal static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Neznámý výstup.
        /// </summary>
        internal static string UnknownOutput {
            get {
                return ResourceManager.GetString("UnknownOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Hodnota musí být IP adresou..
        /// </summary>
        internal static string ValueIsntIPAddress {
            get {
                return ResourceManager.GetString("ValueIsntIPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Werning.
        /// </summary>
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Vložený text obsahuje nestandartní znaky, chcete je opravit (standartní znaky jsou kódy ASCII 32 až 126)?.
        /// </summary>
        internal static string WarningMessagePasteNonprintingCharacters {
            get {
                return ResourceManager.GetString("WarningMessagePasteNonprintingCharacters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Idenf.číslo - 5 velkých písmen &lt;A-Z&gt;a 4 číslice &lt;0-9&gt;.
        /// </summary>
        internal static string WrongFormatIdenf {
            get {
                return ResourceManager.GetString("WrongFormatIdenf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Tel.číslo - &lt;n-n-nnnnnnnn&gt;, kde 'n' jsou čísla v rozmezí &lt;0-9&gt;.
        /// </summary>
        internal static string WrongFormatPhoneNumber {
            get {
                return ResourceManager.GetString("WrongFormatPhoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný PIN - 4 číslice &lt;0-9&gt;.
        /// </summary>
        internal static string WrongFormatPIN {
            get {
                return ResourceManager.GetString("WrongFormatPIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyhledá místně upravovaný řetězec podobný Č.přenos - 3 velká písmena &lt;A-Z&gt;.
        /// </summary>
        internal static string WrongFormatTransNumber {
            get {
                return ResourceManager.GetString("WrongFormatTransNumber", resourceCulture);
            }
        }
    }
}
