/*
 * Shows the About window, whose content binds to the window itself through DataContext and reads
 * the change log from the ChangesLog dependency property. The constructor builds the XAML content,
 * points DataContext at the window and then assigns the log text. Because the binding is already
 * in place when the value arrives, it picks the text up through the property's change
 * notification.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Miviro.UniConfig
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        /// <summary>
        /// Registers ChangesLog as a string dependency property owned by About. It defaults to
        /// string.Empty, so a binding shows empty text, not null, before the constructor assigns
        /// the log.
        /// </summary>
        public static readonly DependencyProperty ChangesLogProperty = DependencyProperty.Register("ChangesLog", typeof(string), typeof(About), new UIPropertyMetadata(string.Empty));
        public string ChangesLog
        {
            // Reads through GetValue, so the getter returns whatever value the property system
            // currently holds.
            get { return (string)GetValue(ChangesLogProperty); }
            // Writes through SetValue so the property system raises its change notification and
            // any binding on ChangesLog refreshes.
            set { SetValue(ChangesLogProperty, value as string); }
        }

        public About()
        {
            // Builds the elements declared in About.xaml; it must run first so the bound controls
            // exist before DataContext and the log are set.
            InitializeComponent();
            // z DataContext daném na this ziskava source nevyplní Text label, proto je ChangesLog DependencyProperty
            DataContext = this;
            // One entry per release, newest first, each starting with its four-part version.
            // Continuation lines of a longer entry start with eight spaces so they line up under
            // the text after the version. Every line ends with Environment.NewLine, the last one
            // included, so the text ends with a line break. A new release is added by prepending a
            // line in the same form.
            this.ChangesLog = "1.6.0.1 Úpravy konfigurace přenosových cest pro STX23A Gen2." + Environment.NewLine +
                              "1.6.0.0 Přidána podpora vysílače STX23A Gen2." + Environment.NewLine +
                              "1.5.0.5 Pro sériovou komunikaci STX23A LAN přidány ústředny Syncro AS, ESSER IQ8, ESSER IQ8 NoL a POLON 6000." + Environment.NewLine +
                              "        Pro STX23A přidáno prodloužení doby stavu ZDP vypnuto v sekundách." + Environment.NewLine +
                              "1.5.0.4 Pro sériovou komunikaci STX23A LAN přidány ústředny BOSCH - více adres a C-TEC CAST." + Environment.NewLine +
                              "        Zrušena podpora funkce Synchronizovat čítač rádia u STX23A LAN z verze 1.5.0.2." + Environment.NewLine +
                              "1.5.0.3 Přidána podpora funkce Provádět test tlf. linky u SXS26+ (v. 2.x.x) a SXS26i (v. 2.x.x)." + Environment.NewLine +
                              "        Přidána Nápověda pro jednotlivá zařízení." + Environment.NewLine +
                              "1.5.0.2 Přidána podpora funkce Synchronizovat čítač rádia u STX23A LAN." + Environment.NewLine +
                              "1.5.0.1 Podpora Časů na doplnění zprávy (Čas kompletace) pro vstupy 5 a 9 vysílače STX23A LAN." + Environment.NewLine +
                              "1.5.0.0 Podpora JANUS 26.2." + Environment.NewLine +
                              "1.4.0.4 Změna vizualizace komunikačních režimů STX23A LAN." + Environment.NewLine +
                              "1.4.0.3 Oprava načítání konfiguračních dat pro STX20E." + Environment.NewLine +
                              "1.4.0.2 Sjednocení verzování. Beze změn oproti 1.4.0.1." + Environment.NewLine +
                              "1.4.0.1 Oprava ukládání položek CID pro SXS26. Problém s ukládáním plného rozsahu CID kódů je doporučeno řešit výměnou firmware komunikátoru." + Environment.NewLine +
                              "1.4.0.0 Podpora vysílače STX20E. Oprava aktualizací, kdy se změny v některých položkách (APN a Číslo vysílače) v určitých případech nepropisovaly do konfigurace." + Environment.NewLine +
                              "1.3.0.5 Pro sériovou komunikaci STX23A LAN přidána ústředna Siemens FC330A. Podpora nastavení poměru zón a prvků a rotování čísel zón pro rádiovou komunikaci" + Environment.NewLine +
                              "        typu Standard (STX23A a STX23A LAN). Drobné úpravy textů." + Environment.NewLine +
                              "1.3.0.4 Oprava zadávání typu antény Hasiči pro STX23A a STX23A LAN." + Environment.NewLine +
                              "1.3.0.3 Drobné úpravy, podpora ústředny ESSER 800x NoL." + Environment.NewLine +
                              "1.3.0.2 Nahrávání firmware do zařízení STX23A a STX23A LAN." + Environment.NewLine +
                              "1.3.0.1 Úprava oprávněných tlf. čísel pro STX23A LAN." + Environment.NewLine +
                              "1.3.0.0 Podpora vysílače STX23A v provedení LAN + GPRS." + Environment.NewLine +
                              "1.2.0.0 Podpora vysílače STX23A. Podpora komunikátoru SXS26i. Úprava masky LAN komunikací. Ukládání Výpisu komunikace do souboru." + Environment.NewLine +
                              "1.1.1.0 Úprava funkce Terminál, doplněn AutoScroll, který automaticky roluje text - zapíná/vypíná se kliknutím myši do textu." + Environment.NewLine +
                              "        Oprava výběru objektů pro CID zprávy u automatických SMS (pro SXS26+ v. 2.x.x)." + Environment.NewLine +
                              "1.1.0.0 Podpora komunikátoru SXS26+ s fw verze 2.x.x (v CID tabulkách navýšen počet objektů ze 4 na 8 a Popis události prodloužen z 10 na 20 znaků)." + Environment.NewLine +
                              "        Přidána funkce Terminál - výpis komunikace zařízení mimo režim ukládání a načítání konfigurace a uploadu fw." + Environment.NewLine +
                              "1.0.0.0 Uvolnění programu s podporou zařízení SXS26 a SXS26+ (v. 1.x.x)." + Environment.NewLine;
        }
    }
}
