/*
 * Holds game-wide settings and the German-language interface text as public static fields, and on
 * Awake restores the settings from Unity PlayerPrefs. Awake first resets every setting field to
 * its default, then compares the version stored in PlayerPrefs with the built-in one and erases
 * all stored preferences when they differ. If a player name is still stored after that check, the
 * saved name, level, style and three graphics toggles are loaded and _firstTime is cleared;
 * otherwise _firstTime is set and the defaults stay. Because every field is static, each one holds
 * a single value for the whole run, reachable through the class name without an instance.
 */
using System;
/// <summary>
/// A Unity component whose only behaviour is Awake, which Unity calls once for each instance as its
/// GameObject loads. All state lives in static fields, so every instance shares it. If a later
/// scene holds another StartGame, its Awake resets the settings and reloads them from PlayerPrefs,
/// overwriting anything other code assigned since the previous Awake.
/// </summary>
[System.Serializable]
public class StartGame : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Has no initializer and gets its value only inside Awake, so it stays null until the first
    /// Awake has run. Awake compares it with the version saved in PlayerPrefs to decide whether
    /// stored preferences are kept, and it also appears in each of the log lines Awake writes.
    /// </summary>
    [System.NonSerialized]
    public static string _version;
    /// <summary>
    /// Awake resets this to an empty string and fills it from the "Player Name" key only when that
    /// key still exists after the version check. A first-time player therefore sees an empty name,
    /// not null.
    /// </summary>
    [System.NonSerialized]
    public static string _playerName;
    /// <summary>
    /// Set to 0 on every Awake and never read from PlayerPrefs there. Each scene load that runs
    /// Awake returns it to 0, whatever value it held before.
    /// </summary>
    [System.NonSerialized]
    public static int _player_hero;
    /// <summary>
    /// Loaded with PlayerPrefs.GetInt("Game Level"), which returns 0 for a missing key instead of
    /// failing. A profile that has a player name but no level key therefore loads level 0, the same
    /// value as the reset default.
    /// </summary>
    [System.NonSerialized]
    public static int _game_level;
    /// <summary>
    /// Loaded the same way as _game_level from the "Game Style" key, so a missing key also gives 0.
    /// The four environment style labels declared further down are the matching user-facing text.
    /// </summary>
    [System.NonSerialized]
    public static int _game_style;
    /// <summary>
    /// Defaults to true in the reset block but is recomputed from the stored int when a profile
    /// exists. Only a stored 1 keeps it on. A profile that has a name but no "Game Shadows" key
    /// reads 0 and ends up false, not at the true default.
    /// </summary>
    [System.NonSerialized]
    public static bool _game_shadows;
    /// <summary>
    /// Off by default. When a profile exists, only a stored value of exactly 1 turns it on: a
    /// stored 0, 2 or a missing key all give false.
    /// </summary>
    [System.NonSerialized]
    public static bool _game_AA;
    /// <summary>
    /// Follows the same rule as _game_AA, decoded from the "Game DOF" int: 1 means on, any other
    /// value means off.
    /// </summary>
    [System.NonSerialized]
    public static bool _game_DOF;
    /// <summary>
    /// Set to true by every Awake. Nothing in Awake ever clears it, so it reads true right after
    /// Awake, whether or not a saved profile was found.
    /// </summary>
    [System.NonSerialized]
    public static bool _new_game;
    /// <summary>
    /// Reset to an empty string on each Awake. It is neither loaded from nor saved to PlayerPrefs
    /// here.
    /// </summary>
    [System.NonSerialized]
    public static string _user_settings;
    /// <summary>
    /// Assigned in both branches of the profile check, so after Awake it tells exactly whether the
    /// "Player Name" key survived the version check. Example: the stored version differs, DeleteAll
    /// runs, HasKey fails, and this becomes true.
    /// </summary>
    [System.NonSerialized]
    public static bool _firstTime;
    /// <summary>
    /// Forced to false on every Awake, so any true value assigned earlier is lost when a StartGame
    /// instance awakes again.
    /// </summary>
    [System.NonSerialized]
    public static bool _backFromGame;
    /// <summary>
    /// From here on, each field is user-facing text with a static initializer. Those initializers
    /// run once, when the type is first used, and Awake never restores them. Any text reassigned at
    /// runtime keeps its new value for the rest of the process.
    /// </summary>
    [System.NonSerialized]
    public static string str_startBoat = "TOURISTBOAT";
    /// <summary>
    /// Texts for the hero selection and player info screen. The trailing ellipsis and colon show
    /// they are used as prompts, not as values.
    /// </summary>
    [System.NonSerialized]
    public static string _strSelectHero = "Wähle einen Charakter ...";
    [System.NonSerialized]
    public static string _strPlayerInfo = "Spielerinfo";
    [System.NonSerialized]
    public static string _strEnterName = "Der Name deines Helden:";
    /// <summary>
    /// Boat name text, paired by name with str_startBoat above.
    /// </summary>
    [System.NonSerialized]
    public static string str_startBoatName = "TAXIBOOT";
    /// <summary>
    /// Heading for the level quality choice, followed by six labels. Their field names match
    /// Unity's six default quality level names, from fastest to fantastic.
    /// </summary>
    [System.NonSerialized]
    public static string str_lvl_QUALITY = "Levelqualität:";
    [System.NonSerialized]
    public static string str_lvl_FASTEST = "SCHNELLSTE";
    [System.NonSerialized]
    public static string str_lvl_FAST = "SCHNELL";
    [System.NonSerialized]
    public static string str_lvl_SIMPLE = "EINFACH";
    [System.NonSerialized]
    public static string str_lvl_GOOD = "GUT";
    [System.NonSerialized]
    public static string str_lvl_BEAUTIFUL = "SCHÖN";
    [System.NonSerialized]
    public static string str_lvl_FANTASTIC = "FANTASTISCH";
    /// <summary>
    /// Heading and four labels for the environment style choice: normal, tropic, cinematic and old
    /// style.
    /// </summary>
    [System.NonSerialized]
    public static string str_lvl_ENVIRONMENT = "Umgebungsstil:";
    [System.NonSerialized]
    public static string str_lvl_NORMAL = "Normale Ansicht";
    [System.NonSerialized]
    public static string str_lvl_TROPIC = "Tropische Hitze";
    [System.NonSerialized]
    public static string str_lvl_CINEMATIC = "Filmatmosphäre";
    [System.NonSerialized]
    public static string str_lvl_OLDSTYLE = "Altmodisch";
    /// <summary>
    /// Labels whose field names mirror the three graphics toggles _game_shadows, _game_DOF and
    /// _game_AA that Awake loads.
    /// </summary>
    [System.NonSerialized]
    public static string str_game_shadows = "Schatten";
    [System.NonSerialized]
    public static string str_game_DOF = "Tiefenschärfe";
    [System.NonSerialized]
    public static string str_game_AA = "Kantenglättung";
    /// <summary>
    /// Eleven character display names, str_Skipper0 through str_Skipper10. Entries 9 and 10 are
    /// declared first, but each is a separate field read by name, so declaration order has no
    /// effect.
    /// </summary>
    [System.NonSerialized]
    public static string str_Skipper9 = "Derek Hales";
    [System.NonSerialized]
    public static string str_Skipper10 = "Michelle Joyce";
    [System.NonSerialized]
    public static string str_Skipper0 = "Kastor Troy";
    [System.NonSerialized]
    public static string str_Skipper1 = "Johnny Ringo";
    [System.NonSerialized]
    public static string str_Skipper2 = "Don Fanucci";
    [System.NonSerialized]
    public static string str_Skipper3 = "Sylvie Dune";
    [System.NonSerialized]
    public static string str_Skipper4 = "Gordon Gecko";
    [System.NonSerialized]
    public static string str_Skipper5 = "Harry Gilligan";
    [System.NonSerialized]
    public static string str_Skipper6 = "Simon Sinister";
    [System.NonSerialized]
    public static string str_Skipper7 = "Hawk Tomahawk";
    [System.NonSerialized]
    public static string str_Skipper8 = "Drew Barry";
    /// <summary>
    /// HUD labels for time, sail trim, throttle and mooring ropes.
    /// </summary>
    [System.NonSerialized]
    public static string str_Time = "Zeit";
    [System.NonSerialized]
    public static string str_Trimming = "Trimm";
    [System.NonSerialized]
    public static string str_Steering = "Gashebel";
    [System.NonSerialized]
    public static string str_rope = "Anlegetaue";
    /// <summary>
    /// Labels for nine menu tabs: map, forecast, sell, buy property, owners, ranking, buy boat,
    /// treasure and expenses.
    /// </summary>
    [System.NonSerialized]
    public static string str_TabMap = "Karte";
    [System.NonSerialized]
    public static string str_TabForecast = "Wetter";
    [System.NonSerialized]
    public static string str_TabSell = "Verkaufen";
    [System.NonSerialized]
    public static string str_TabProperty = "Objekt kaufen";
    [System.NonSerialized]
    public static string str_TabSkippers = "Grundstücksbesitzer";
    [System.NonSerialized]
    public static string str_TabRank = "Platzierung";
    [System.NonSerialized]
    public static string str_TabBoatBuy = "Boot kaufen";
    [System.NonSerialized]
    public static string str_TabTreasure = "Schätze";
    [System.NonSerialized]
    public static string str_TabExpenses = "Ausgaben";
    /// <summary>
    /// Fifteen tooltip texts, _tooltip1_text to _tooltip15_text, numbered from 1. They are separate
    /// fields rather than an array, so any lookup by number has to map each index to its field
    /// itself.
    /// </summary>
    [System.NonSerialized]
    public static string _tooltip1_text = "Einnahmen";
    [System.NonSerialized]
    public static string _tooltip2_text = "Abgeschlossene Reisen vs. gesamt";
    [System.NonSerialized]
    public static string _tooltip3_text = "Eigene Objekte";
    [System.NonSerialized]
    public static string _tooltip4_text = "Verbleibende Zeit bis Reiseende";
    [System.NonSerialized]
    public static string _tooltip5_text = "Erfolgreiche Missionen vs. gesamt";
    [System.NonSerialized]
    public static string _tooltip6_text = "Aktuelle Zeit (24-Std.-Tag)";
    [System.NonSerialized]
    public static string _tooltip7_text = "In diesem Hafen anlegen";
    [System.NonSerialized]
    public static string _tooltip8_text = "Radarmodus EIN";
    [System.NonSerialized]
    public static string _tooltip9_text = "Hier tauchen";
    [System.NonSerialized]
    public static string _tooltip10_text = "Letzte Nachricht ansehen";
    [System.NonSerialized]
    public static string _tooltip11_text = "Anlegen abbrechen";
    [System.NonSerialized]
    public static string _tooltip12_text = "Radarmodus AUS";
    [System.NonSerialized]
    public static string _tooltip13_text = "Tauchen abbrechen";
    [System.NonSerialized]
    public static string _tooltip14_text = "Rückkehr zur Übersicht";
    [System.NonSerialized]
    public static string _tooltip15_text = "Verlassen des Hafens ohne Kunden";
    [System.NonSerialized]
    public static string str_Map = "Weltkarte";
    [System.NonSerialized]
    public static string str_HourCurrent = "Aktuell";
    [System.NonSerialized]
    public static string str_Bids = "Gebote";
    /// <summary>
    /// The day label ends in a colon and a space, so the day value is meant to follow it directly
    /// through concatenation.
    /// </summary>
    [System.NonSerialized]
    public static string str_Day = "TAG : ";
    /// <summary>
    /// Both suffixes start with a space, so they can be appended straight after a number, as in
    /// "12" plus str_knots.
    /// </summary>
    [System.NonSerialized]
    public static string str_fromNow = " ab jetzt";
    [System.NonSerialized]
    public static string str_knots = " Knoten";
    [System.NonSerialized]
    public static string str_Client = "Kunde";
    /// <summary>
    /// Labels for the client offer panel. Each ends in a colon, so the value belongs after it.
    /// </summary>
    [System.NonSerialized]
    public static string str_Destination_port = "Zielhafen:";
    [System.NonSerialized]
    public static string str_TimeToDestination = "Verfügbare Zeit:";
    [System.NonSerialized]
    public static string str_DistanceFee = "Entfernungszuschlag:";
    [System.NonSerialized]
    public static string str_LuxuryFee = "Luxuszuschlag:";
    /// <summary>
    /// Texts for the client bidding flow: a success banner, the player's own bid, prices, changes
    /// in reputation and the bid success rate.
    /// </summary>
    [System.NonSerialized]
    public static string str_BidSuccess = "ANGEWORBEN!";
    [System.NonSerialized]
    public static string str_MyBid = "Mein Gebot";
    [System.NonSerialized]
    public static string str_bookingPrice = "Anwerbepreis:";
    [System.NonSerialized]
    public static string str_ActualPrice = "Aktueller Preis:";
    [System.NonSerialized]
    public static string str_rep_increase = "Mein Ansehen steigt:";
    [System.NonSerialized]
    public static string str_rep_decrease = "Mein Ansehen sinkt:";
    [System.NonSerialized]
    public static string str_BidSuccessRatio = "Gebot-Erfolgsrate:";
    /// <summary>
    /// A warning shown when money runs short, followed by reputation and travel labels.
    /// str_headingTo and str_timeTo end in a space so a port name or a duration can be appended.
    /// </summary>
    [System.NonSerialized]
    public static string str_NotEnoughMoney = "Nicht genug Geld!";
    [System.NonSerialized]
    public static string str_MyReputation = "Mein Ansehen";
    [System.NonSerialized]
    public static string str_headingTo = "Unterwegs nach ";
    [System.NonSerialized]
    public static string str_timeTo = "Reisedauer: ";
    /// <summary>
    /// Starts with a space so it can follow a property name, and contains a line break plus a {0}
    /// placeholder for the seconds left. If it goes through string.Format with no argument, .NET
    /// throws a FormatException, because {0} has nothing to fill it.
    /// </summary>
    [System.NonSerialized]
    public static string str_PropertyAlert = " zu verkaufen. Für Gebot\ninnerhalb von {0} Sekunden hier klicken!";
    /// <summary>
    /// Eight property type names, str_PropertyType0 to str_PropertyType7, numbered from 0.
    /// </summary>
    [System.NonSerialized]
    public static string str_PropertyType0 = "Hotel";
    [System.NonSerialized]
    public static string str_PropertyType1 = "Villa";
    [System.NonSerialized]
    public static string str_PropertyType2 = "Strandhaus";
    [System.NonSerialized]
    public static string str_PropertyType3 = "Restaurant";
    [System.NonSerialized]
    public static string str_PropertyType4 = "Bar";
    [System.NonSerialized]
    public static string str_PropertyType5 = "Bungalow";
    [System.NonSerialized]
    public static string str_PropertyType6 = "Hotel-Apartment";
    [System.NonSerialized]
    public static string str_PropertyType7 = "Liegestühle";
    /// <summary>
    /// Labels for the property detail panel. str_ownerNone is the text shown in place of an owner
    /// name when there is none.
    /// </summary>
    [System.NonSerialized]
    public static string str_owner = "Besitzer (Eigentum):";
    [System.NonSerialized]
    public static string str_ownerNone = "Kein";
    [System.NonSerialized]
    public static string str_SimilarProperties = "Ähnliche eigene Objekte:";
    [System.NonSerialized]
    public static string str_EstimatedRent = "Geschätzter Mietpreis:";
    [System.NonSerialized]
    public static string str_TownRep = "Stadt (Ansehen):";
    [System.NonSerialized]
    public static string str_BidderName = "Gewinner:";
    /// <summary>
    /// Result banners for a property purchase: bought or failed.
    /// </summary>
    [System.NonSerialized]
    public static string str_buyingPrice = "Kaufpreis:";
    [System.NonSerialized]
    public static string str_propSuccess = "GEKAUFT!";
    [System.NonSerialized]
    public static string str_propFail = "ERFOLGLOS!";
    /// <summary>
    /// Advice lines for property purchases. rent1 and rent2 end in two spaces to take an appended
    /// amount. rent3, rent7 and rent8 each have one {0} slot, so each needs one format argument.
    /// </summary>
    [System.NonSerialized]
    public static string str_suggestRent1 = "Aufgrund der aktuellen Beliebtheit der Stadt steigt die Monatsmiete um  ";
    [System.NonSerialized]
    public static string str_suggestRent2 = "Aufgrund der mangelnden Beliebtheit der Stadt steigt die Monatsmiete nur um  ";
    [System.NonSerialized]
    public static string str_suggestRent3 = "Dieser Kauf könnte dir helfen, {0} zu überholen.";
    [System.NonSerialized]
    public static string str_suggestRent4 = "Du bist knapp bei Kasse. Vielleicht ist diese Investition im Moment nicht ratsam.";
    [System.NonSerialized]
    public static string str_suggestRent5 = "Scheint zurzeit eine gute Investition zu sein.";
    [System.NonSerialized]
    public static string str_suggestRent6 = "Scheint zurzeit eine sehr gute Investition zu sein.";
    [System.NonSerialized]
    public static string str_suggestRent7 = "Wenn du jetzt nicht zuschlägst, könnte {0} dich überholen.";
    [System.NonSerialized]
    public static string str_suggestRent8 = "Die Monatsmiete steigt aufgrund ähnlicher Objekte in deinem Besitz um {0}.";
    [System.NonSerialized]
    public static string str_suggestRent9 = "Keine Vorschläge ...";
    /// <summary>
    /// Starts with a space so it can follow a property name. It carries the same meaning as the
    /// suffix at the start of str_PropertyAlert, but without the bid prompt.
    /// </summary>
    [System.NonSerialized]
    public static string str_ForSale = " zu verkaufen";
    /// <summary>
    /// Column headings for the sell tab. str_sellNow contains a line break, so the button text
    /// splits over two lines.
    /// </summary>
    [System.NonSerialized]
    public static string str_priceBought = "Kaufpreis";
    [System.NonSerialized]
    public static string str_priceSell = "Verkaufspreis";
    [System.NonSerialized]
    public static string str_priceRent = "Miete";
    [System.NonSerialized]
    public static string str_townFrom = "Stadt";
    [System.NonSerialized]
    public static string str_sellNow = "Jetzt\nVerkaufen";
    [System.NonSerialized]
    public static string str_sold = "Verkauft!";
    /// <summary>
    /// Empty-list messages for the property and boat lists.
    /// </summary>
    [System.NonSerialized]
    public static string str_noProperties = "Keine eigenen Objekte";
    [System.NonSerialized]
    public static string str_noBoats = "Keine weiteren eigenen Boote.";
    /// <summary>
    /// Expense tab labels. str_Repaired starts with a percent sign, so it is meant to follow a
    /// number such as a repair share.
    /// </summary>
    [System.NonSerialized]
    public static string str_ExpenseQuantity = "Bedarf";
    [System.NonSerialized]
    public static string str_Repaired = "% repariert";
    [System.NonSerialized]
    public static string str_ExpenseCost = "Kosten";
    [System.NonSerialized]
    public static string str_damage = "Bootsschäden";
    /// <summary>
    /// Two-line button texts for buying and repairing, split by the embedded line break, followed
    /// by item names for the expenses list.
    /// </summary>
    [System.NonSerialized]
    public static string str_buyNow = "Jetzt\nkaufen";
    [System.NonSerialized]
    public static string str_fixNow = "Jetzt\nreparieren";
    [System.NonSerialized]
    public static string str_divingGear = "Tauchausrüstung";
    [System.NonSerialized]
    public static string str_OK = "O. K.";
    [System.NonSerialized]
    public static string str_liferings = "Rettungsringe";
    [System.NonSerialized]
    public static string str_camera = "Filme";
    /// <summary>
    /// Labels for the owners tab. str_OwnedPercent starts with a percent sign, like str_Repaired,
    /// to follow a number.
    /// </summary>
    [System.NonSerialized]
    public static string str_OwnedPercent = "% in Besitz:";
    [System.NonSerialized]
    public static string str_clickAtOwner = "Besitzer wählen, um dessen Objekte auf der Karte zu sehen.";
    [System.NonSerialized]
    public static string str_skipperName = "ID";
    [System.NonSerialized]
    public static string str_skipperRep = "Ansehen";
    [System.NonSerialized]
    public static string str_skipperProgress = "Fortschritt";
    [System.NonSerialized]
    public static string str_skipperRank = "Rang";
    /// <summary>
    /// Six rank titles, str_rank1 to str_rank6, numbered from 1, unlike most other numbered groups
    /// here, which start at 0.
    /// </summary>
    [System.NonSerialized]
    public static string str_rank1 = "Matrose";
    [System.NonSerialized]
    public static string str_rank2 = "Maat";
    [System.NonSerialized]
    public static string str_rank3 = "Bootsmann";
    [System.NonSerialized]
    public static string str_rank4 = "Schiffsführer";
    [System.NonSerialized]
    public static string str_rank5 = "Quartiermeister";
    [System.NonSerialized]
    public static string str_rank6 = "Kapitän";
    /// <summary>
    /// Column labels for the boat shop, then the price and available-money captions.
    /// </summary>
    [System.NonSerialized]
    public static string str_Boat_Speed = "Geschwindigkeit";
    [System.NonSerialized]
    public static string str_Boat_Control = "Steuerung";
    [System.NonSerialized]
    public static string str_Boat_Luxury = "Luxus";
    [System.NonSerialized]
    public static string str_Boat_Cost = "Kosten";
    [System.NonSerialized]
    public static string str_Boat_Price = "Preis:";
    [System.NonSerialized]
    public static string str_availMoney = "Du hast:";
    [System.NonSerialized]
    public static string str_owned = "IM BESITZ";
    /// <summary>
    /// Six mission names, str_Mission0 to str_Mission5, numbered from 0.
    /// </summary>
    [System.NonSerialized]
    public static string str_Mission0 = "Fotosafari";
    [System.NonSerialized]
    public static string str_Mission1 = "Kreuzfahrtschiff-Jagd";
    [System.NonSerialized]
    public static string str_Mission2 = "Seenotrettung";
    [System.NonSerialized]
    public static string str_Mission3 = "Sturm voraus";
    [System.NonSerialized]
    public static string str_Mission4 = "Piratenjagd";
    [System.NonSerialized]
    public static string str_Mission5 = "Verschollenen-Suche";
    /// <summary>
    /// Mission briefings. Each starts with the same bracketed alert tag and uses line breaks.
    /// Objectives 0 and 2 contain a {0} placeholder for a count, so they must be formatted with at
    /// least one argument.
    /// </summary>
    [System.NonSerialized]
    public static string str_MissionObjective0 = "[MISSIONSALARM]\nDu musst an einer Fotomission teilnehmen.\nÜber das Radar findest du die zu fotografierenden Ziele.\nFotografiere {0} Ziele:";
    [System.NonSerialized]
    public static string str_MissionObjective1 = "[MISSIONSALARM]\nDas Kreuzfahrtschiff ist in der Nähe.\nDein Passagier muss es dringend erreichen!\nDas Radar zeigt dir den Weg.\nBring den Passagier schleunigst an Bord.";
    [System.NonSerialized]
    public static string str_MissionObjective2 = "[MISSIONSALARM]\nAhoi! Ein Boot ist explodiert und die Passagiere treiben im Wasser ein Stück voraus!\nSammle sie ein, indem du ihnen Rettungsringe zuwirfst.\nDu musst {0} Überlebende retten.";
    [System.NonSerialized]
    public static string str_MissionObjective3 = "[MISSIONSALARM]\nEin Sturm versperrt dir den Weg zum nächsten Hafen.\nWeiche dem Tornado aus, sonst wird dein Boot beschädigt.\nDas Radar hilft dir.";
    [System.NonSerialized]
    public static string str_MissionObjective4 = "[MISSIONSALARM]\nGefährliche Gewässer voraus! Piraten machen Jagd auf dich. Weiche ihnen aus.";
    /// <summary>
    /// Voyage advice fragments. str_suggest1 has a {0} slot for the distance. Several fragments end
    /// in a space or two spaces so that a number or the next fragment can be appended. The
    /// numbering is not in declaration order (14 comes before 11), which does not matter since each
    /// field is read by name.
    /// </summary>
    [System.NonSerialized]
    public static string str_suggest1 = "ENTFERNUNG ZUM ZIEL: {0} Meilen. ";
    [System.NonSerialized]
    public static string str_suggest3 = "Sieht doch kinderleicht aus!";
    [System.NonSerialized]
    public static string str_suggest4 = "Nicht einfach, aber zu schaffen, wenn du dich beeilst.";
    [System.NonSerialized]
    public static string str_suggest5 = "Die aktuelle Wetterlage erhöht dein Tempo um  ";
    [System.NonSerialized]
    public static string str_suggest6 = "Der Schaden an deinem Boot bremst dich um  ";
    [System.NonSerialized]
    public static string str_suggest7 = "Lass die Schäden lieber gleich reparieren!";
    [System.NonSerialized]
    public static string str_suggest8 = "Der Wind erhöht dein Tempo um  ";
    [System.NonSerialized]
    public static string str_suggest9 = "Du musst dich beeilen! Trödle nicht herum.";
    [System.NonSerialized]
    public static string str_suggest10 = "Eine gescheiterte Mission verringert deinen Verdienst um: ";
    [System.NonSerialized]
    public static string str_suggest14 = "AUSGABEN-ERINNERUNG: ";
    [System.NonSerialized]
    public static string str_suggest11 = "Du musst Filme kaufen. ";
    [System.NonSerialized]
    public static string str_suggest12 = "Du musst Rettungsringe kaufen. ";
    [System.NonSerialized]
    public static string str_suggest13 = "Kauf eine Tauchausrüstung, um nach Schätzen zu tauchen.";
    [System.NonSerialized]
    public static string str_suggest15 = "GESCHÄTZTE ZEIT: ";
    /// <summary>
    /// Texts for the first-run guided tutorial, from the welcome question through docking and
    /// picking a client.
    /// </summary>
    [System.NonSerialized]
    public static string str_tutorial_title = "Willkommen an Bord!";
    [System.NonSerialized]
    public static string str_tutorial_text = "Brauchst du Hilfe, um den ersten Kunden an Bord zu nehmen?";
    [System.NonSerialized]
    public static string str_tutorial_tut1 = "Legen wir in diesem Hafen an. Dort warten schon Kunden auf dich.";
    [System.NonSerialized]
    public static string str_tutorial_tut2 = "Steuere dein Boot mit den Pfeil- oder WASD-Tasten. Fahre die rote Anlegestelle vor dir an.";
    [System.NonSerialized]
    public static string str_tutorial_tut4 = "Du bist jetzt nah genug zum Anlegen. Klicke zum Anlegen das orangefarbene Ankersymbol an.";
    [System.NonSerialized]
    public static string str_tutorial_tut5 = "Gut! Navigiere jetzt vorsichtig zur blauen Anlegezone auf der Wasseroberfläche. Das ist deine Anlegestelle.";
    [System.NonSerialized]
    public static string str_tutorial_tut6 = "Mit der rechten Strg-Taste stoppst du den Motor sofort. Ziehe den Gashebel-Indikator unten links zurate.";
    [System.NonSerialized]
    public static string str_tutorial_tut7 = "Bis du nah genug, erscheinen die Anlegetau-Symbole.\nKlicke das gewünschte Symbol an, um ein Tau festzumachen oder den Anker zu werfen. Erneutes Klicken löst es wieder.";
    /// <summary>
    /// tut8a and tut8b each have one {0} slot for a reputation percentage. tut8b describes a
    /// penalty that is waived, so the same number is shown without being applied.
    /// </summary>
    [System.NonSerialized]
    public static string str_tutorial_tut8a = "Prima! Dein Anlegemanöver war ziemlich gut und dein Ansehen ist um {0} % gestiegen.\nSieh dir deine Statistik und Einnahmen an und klicke dann auf O. K..";
    [System.NonSerialized]
    public static string str_tutorial_tut8b = "Ein schlechtes Anlegemanöver würde dein Ansehen eigentlich um {0} % senken, aber diesmal drücke ich ein Auge zu.\nSieh dir deine Statistik an und klicke dann auf O. K.";
    [System.NonSerialized]
    public static string str_tutorial_tut9 = "Du hast jetzt einen Überblick über den Hafen. Einer der umherlaufenden Touristen muss dein nächster Kunde sein.";
    [System.NonSerialized]
    public static string str_tutorial_tut10 = "Symbole links: Kamerasymbol für die Rückkehr zur Übersicht. Bootssymbol zum Verlassen des Hafens ohne Kunden.";
    /// <summary>
    /// tut11 has one {0} slot for the fare.
    /// </summary>
    [System.NonSerialized]
    public static string str_tutorial_tut11 = "Du hast den ersten Kunden! Du verdienst {0}, wenn du die Fahrt innerhalb der Zeit schaffst.\nKehre mit O. K. zurück an Bord.";
    /// <summary>
    /// The placeholders appear in the order {1} then {0}, but string.Format fills them by index.
    /// For example, string.Format(str_tutorial_tut12, portName, 5) puts 5 into the minutes slot and
    /// portName at the end of the sentence.
    /// </summary>
    [System.NonSerialized]
    public static string str_tutorial_tut12 = "So, jetzt bist du auf dich gestellt. Bringe den Kunden in weniger als {1} Minuten zum Hafen {0}\nMit der Leertaste rufst du jederzeit Menü und Karte auf.";
    [System.NonSerialized]
    public static string str_tutorial_tut13 = "Du bist ohne Kunden wieder an Bord. Ich lasse dich jetzt allein und du kannst in einem beliebigen Hafen anlegen.\nViel Glück für die weiteren Quests!";
    /// <summary>
    /// Context help lines: str_tutorial_1 to _9, _0, then lettered variants.
    /// </summary>
    [System.NonSerialized]
    public static string str_tutorial_1 = "Willkommen! An dieser Stelle erscheinen Hilfemeldungen ...";
    [System.NonSerialized]
    public static string str_tutorial_2 = "Deine Hauptmission:\nFahre zum nächsten Hafen und wähle unter den Touristen deinen nächsten Kunden.";
    [System.NonSerialized]
    public static string str_tutorial_3 = "Klicke das Tauchen-Symbol im Feld rechts unten an, um aufzutauchen.";
    [System.NonSerialized]
    public static string str_tutorial_4 = "Mit dem Mausrad zoomst du. Halte die linke Maustaste gedrückt, um die Kamera zu drehen.Ein Klick auf die rotierende Sprechblase zeigt dir Infos zum Touristen.";
    [System.NonSerialized]
    public static string str_tutorial_5 = "Halte die linke Maustaste gedrückt, um die Kamera zu drehen, und zoome mit dem Mausrad. F1 bis F4 steuern deine Kameras.";
    [System.NonSerialized]
    public static string str_tutorial_6 = "Du näherst dich einem Hafen, wo du anlegen kannst. Fahre zur rotierenden Ankerstelle, wenn du anlegen möchtest.";
    [System.NonSerialized]
    public static string str_tutorial_7 = "Du bist nah genug, um anzulegen. Klicke das Ankersymbol an, wenn du dein Boot in diesem Hafen festmachen willst.";
    [System.NonSerialized]
    public static string str_tutorial_8 = "Lenke dein Boot in die Anlegezone. Mit den Pfeiltasten steuerst, beschleunigst und bremst du.\nZiehe den Gashebel-Indikator unten links zurate.";
    [System.NonSerialized]
    public static string str_tutorial_9 = "Klicke das gewünschte Tau-Symbol an, um ein Tau festzumachen oder den Anker zu werfen. Erneutes Klicken löst es wieder.";
    /// <summary>
    /// The docking rule text states a fixed seven-second hold inside the parking zone. If the hold
    /// duration is ever changed, this text has to be edited to match.
    /// </summary>
    [System.NonSerialized]
    public static string str_tutorial_0 = "Achte darauf, dein Boot 7 Sekunden lang komplett innerhalb der Parkzone zu halten und mindestens ein Tau festzumachen.";
    [System.NonSerialized]
    public static string str_tutorial_A = "Zoome mit dem Mausrad. Halte die linke Maustaste gedrückt, um die Kamera zu drehen. Finde den geeignetsten Kunden und klicke auf O. K., um ihn an Bord zu nehmen.";
    [System.NonSerialized]
    public static string str_tutorial_B = "Du befindest dich außerhalb der Anlegezone.";
    [System.NonSerialized]
    public static string str_tutorial_C = "Keine Einnahmen diesmal! Lege im nächsten Hafen an und nimm einen neuen Kunden an Bord.";
    [System.NonSerialized]
    public static string str_tutorial_D = "Mit der Leertaste kannst du jederzeit das Menü und die Karte aufrufen.";
    [System.NonSerialized]
    public static string str_tutorial_E = str_tutorial_C;
    [System.NonSerialized]
    public static string str_tutorial_F = str_tutorial_C;
    [System.NonSerialized]
    public static string str_tutorial_G = str_tutorial_C;
    [System.NonSerialized]
    public static string str_tutorial_I = str_tutorial_C;
    [System.NonSerialized]
    public static string str_tutorial_J = "Gerate nicht in den Sturm hinein. Das Radar hilft dir.";
    [System.NonSerialized]
    public static string str_tutorial_K = "Du näherst dich deinem Zielhafen.Fahre zur rotierenden Ankerstelle, um anzulegen.";
    [System.NonSerialized]
    public static string str_tutorial_M = "Schalte mit der Taste 'T' den Motormodus ein/aus für mehr Arcade-Action.";
    [System.NonSerialized]
    public static string str_tutorial_N = "Klicke das Tauchen-Symbol im Feld rechts unten an, wenn du tauchen willst.";
    [System.NonSerialized]
    public static string str_tutorial_O = "Der Annäherungs-Indikator rechts unten hilft dir, den Schatz zu finden.Sammle unterwegs Schatzmünzen ein.";
    /// <summary>
    /// Help texts whose field names start with "Always": controls for treasure diving, lifering
    /// throws, rope throws, the photo finder, nearby ports and the sails.
    /// </summary>
    [System.NonSerialized]
    public static string str_tutorial_AlwaysA = "Wende mit den Pfeiltasten und beschleunige mit der linken Maustaste.\nWenn du auf den orangefarbenen Indikator oben zusteuerst, liegt der Schatz irgendwo vor dir.";
    [System.NonSerialized]
    public static string str_tutorial_AlwaysB = "Rechtsklick: Überlebende anvisieren. Linksklick: Wurfkraft regeln. Loslassen: Rettungsring werfen.";
    [System.NonSerialized]
    public static string str_tutorial_AlwaysC = "Rechtsklick: Zielen aktivieren/deaktivieren. Ziele auf die rote Anlegekugel. Linksklick: Seil werfen.";
    [System.NonSerialized]
    public static string str_tutorial_AlwaysD = "Rechtsklick: Sucher aktivieren/deaktivieren. Linksklick: Foto machen. Zoome näher heran für ein besseres Foto.\nRechte Strg-Taste: unter Wasser sehen.";
    [System.NonSerialized]
    public static string str_tutorial_AlwaysF = "Hafen in der Nähe ...";
    [System.NonSerialized]
    public static string str_tutorial_AlwaysG = "Mit der rechten Strg-Taste setzt du die Segel.";
    [System.NonSerialized]
    public static string str_tutorial_AlwaysH = "Mit Y und X trimmst du die Segel.";
    /// <summary>
    /// Six sailing hints, c_str0 to c_str5, covering sailing straight into the wind, wind from
    /// behind, and different angles to the wind, each giving a sail setting for top speed.
    /// </summary>
    [System.NonSerialized]
    public static string c_str0 = "Du segelst im Wind! Man kann nicht direkt im Wind segeln.\nDrehe das Ruder, um das Boot schräg zum Wind zu stellen und die Segel wieder zu fülle";
    [System.NonSerialized]
    public static string c_str1 = "Du hast Wind von hinten. Setze die Segel fast rechtwinklig zum Boot\nfür maximale Geschwindigkeit.";
    [System.NonSerialized]
    public static string c_str2 = "Wenn du hart am Wind segelst (im kleinsten noch segelbaren Winkel),\nmusst du das Segel fast ganz dichtholen, um Höchstgeschwindigkeit zu erreichen.";
    [System.NonSerialized]
    public static string c_str3 = "Wenn du am Wind segelst (Boot fährt windwärts im Winkel von etwa 45°\nzum Wind), musst du etwas Segel geben, um Höchstgeschwindigkeit zu erreichen..";
    [System.NonSerialized]
    public static string c_str4 = "Segelst du mit halbem Wind (Winkel von etwa 90° zum Wind), dann positioniere das Segel höchstens im 45°-Winkel zum Boot, um Höchstgeschwindigkeit zu erreichen.";
    [System.NonSerialized]
    public static string c_str5 = "Wenn du auf Raumwindkurs segelst, musst du das Segel für maximale Geschwindigkeit im 45°-Winkel\nzum Boot stellen.";
    /// <summary>
    /// Messages for the photo mission: running out of film, shot results, completion, abort, buying
    /// film, and a {0} count of remaining targets.
    /// </summary>
    [System.NonSerialized]
    public static string str_noPhotos = "Kein Film mehr in der Kamera!\nMission wird abgebrochen...";
    [System.NonSerialized]
    public static string str_shootFailed = "Vermasselte Aufnahme";
    [System.NonSerialized]
    public static string str_shootOK = "Super Aufnahme!";
    [System.NonSerialized]
    public static string str_allPhotos = "Alle Ziele wurden erfolgreich fotografiert!\nFahre zum Zielort, um die Mission abzuschließen.";
    [System.NonSerialized]
    public static string str_aborted = "Du hast die Mission abgebrochen ...";
    [System.NonSerialized]
    public static string str_needFilm = "Wenn du keine Filme hast, kaufe dir welche im Ausgaben-Menü.";
    [System.NonSerialized]
    public static string str_remainingItems = "Es sind noch {0} Ziele übrig.";
    /// <summary>
    /// Names of seven photo subjects, each with an article so it reads as a whole phrase.
    /// </summary>
    [System.NonSerialized]
    public static string _photo_Shark = "Ein Hai";
    [System.NonSerialized]
    public static string _photo_Ray = "Ein Rochen";
    [System.NonSerialized]
    public static string _photo_Whale = "Ein Wal";
    [System.NonSerialized]
    public static string _photo_Dolphin = "Ein Delfin";
    [System.NonSerialized]
    public static string _photo_AncientStatue = "Eine antike Statue";
    [System.NonSerialized]
    public static string _photo_TropicBird = "Ein Tropenvogel";
    [System.NonSerialized]
    public static string _photo_WaterPlane = "Ein Wasserflugzeug";
    /// <summary>
    /// The survivor count has two forms: one with a {0} slot for the plural case and a fixed
    /// sentence for exactly one survivor, so the calling code picks the form by the count.
    /// </summary>
    [System.NonSerialized]
    public static string str_remainingSurvivors = "Es sind noch {0} Überlebende übrig.";
    [System.NonSerialized]
    public static string str_remainingOneSurvivor = "Es ist noch ein Überlebender übrig.";
    /// <summary>
    /// Completion, out-of-rings and buy-more messages for the rescue mission.
    /// </summary>
    [System.NonSerialized]
    public static string str_allSurvivors = "Alle Überlebenden gerettet!\nFahre zum Zielort, um die Mission abzuschließen.";
    [System.NonSerialized]
    public static string str_nomoreLiferings = "Keine Rettungsringe mehr!\nMission wird abgebrochen ...";
    [System.NonSerialized]
    public static string str_needLiferings = "Wenn du mehr Rettungsringe brauchst, kaufe dir welche im Ausgaben-Menü.";
    /// <summary>
    /// Messages for the cruise ship mission: approach, docking range, no attempts left, success and
    /// how to undock.
    /// </summary>
    [System.NonSerialized]
    public static string str_shipNear = "Du bist nah am Kreuzfahrtschiff. Finde die gelbe Anlegestelle an der Schiffsseite und fahre so dicht ran, wie du kannst.";
    [System.NonSerialized]
    public static string str_dockNear = "Du bist nah genug an der Anlegestelle.\nZiele und klicke, um ein Tau festzumachen.";
    [System.NonSerialized]
    public static string str_nomoreAttempts = "Keine Versuche mehr übrig!\nMission wird abgebrochen ...";
    [System.NonSerialized]
    public static string str_docked = "Du hast erfolgreich am Schiff festgemacht!";
    [System.NonSerialized]
    public static string str_undock_advice = "Klicke auf die Anlegekugel, um das Tau zu lösen!\nFahre dann zum Zielort, um die Mission abzuschließen.";
    /// <summary>
    /// Start and end messages for the storm and pirate encounters.
    /// </summary>
    [System.NonSerialized]
    public static string str_stormOn = "Du bist jetzt im Sturm. Segle effizient und meide die Tornadozone um jeden Preis!";
    [System.NonSerialized]
    public static string str_stormOff = "Der Sturm hat sich verzogen.\nFahre zum Zielort, um die Mission abzuschließen.";
    [System.NonSerialized]
    public static string str_piratesNear = "Ahoi! Du fährst in eine Piratenzone.\nHüte dich vor Piratenschiffen. Sie rücken dir auf den Pelz und beschädigen dein Boot.";
    [System.NonSerialized]
    public static string str_piratesEnd = "Du hast die Piratenzone verlassen.";
    /// <summary>
    /// Title of the treasure quest, followed by seven long background texts, str_treasure0 to
    /// str_treasure6, one per quest, shown as flavour text.
    /// </summary>
    [System.NonSerialized]
    public static string str_TreasureQuest = "Schatzsuche!";
    [System.NonSerialized]
    public static string str_treasure0 = "Am Montag wurde ein Geheimnis der Salton-See gelüftet: die Identität eines Navy-Kampfflugzeugs, das im Zweiten Weltkrieg dort abgestürzt war. 'Das reinste Schwarzwassertauchen', so Sgt. Hal Brenner. Dieser Begriff bezeichnet Gewässer mit so schlechter Sicht, dass nur erfahrenste Taucher einen Tauchgang wagen sollten.";
    [System.NonSerialized]
    public static string str_treasure1 = "Am 1. April 2009 brach dem Helikopter auf seinem Flug nach Norden der Hauptrotor ab und er stürzte ins Wasser. Alle vier ausländischen Passagiere sowie die beiden Crewmitglieder kamen ums Leben. In dem Gebiet ist das Wasser etwa 200 Fuß tief, fällt aber dann steil in den nordwestlichen Providence-Kanal ab.";
    [System.NonSerialized]
    public static string str_treasure2 = "Das Skelett eines der ersten Seemänner, der sich der Bewegung zur Abschaffung der Sklaverei angeschlossen hatte, soll in der Tiefe liegen. Die Knochen sind so verrottet, dass Archäologen sie bisher nicht finden konnten. Entdecke das Skelett als Erster und enthülle seine Geheimnisse.";
    [System.NonSerialized]
    public static string str_treasure3 = "Dieser neue Quest führt dich auf eine aufregende Suche nach Blackbeards Schatztruhe. Archäologen vermuten, jetzt einen weiteren Hinweis auf den legendären Piraten entdeckt zu haben: Es ist sehr gut möglich, dass Blackbeards Schatz in den tiefsten Tiefen der Eleannor-See liegt.";
    [System.NonSerialized]
    public static string str_treasure4 = "Archäologen haben eine Maya-Kopfskulptur gefunden, die auf eine kaum bekannte Unterwasserstätte in der Petén-Region hindeutet, einst vielleicht eine bedeutende Stadt. Die Stuckskulptur liegt schon seit Jahrhunderten dort vergraben. Sei schneller als die Plünderer, die Artefakte auf dem Schwarzmarkt verscherbeln wollen.";
    [System.NonSerialized]
    public static string str_treasure5 = "Die Schriftrollen vom Toten Meer sind eine Sammlung aus 972 hebräischen Bibel- und nicht-biblischen Texten. Sie sind von großem religiösen und historischen Wert. Kürzlich berichteten Taucher, Spuren von weiteren Schriftrollen am Grund der Adamin-See entdeckt zu haben.";
    [System.NonSerialized]
    public static string str_treasure6 = "Man vermutet, im Meer nahe der Isla Sanna liegen von den Nazis geplünderte Schätze begraben. Manche glauben, ein Teil der Schätze sei 1944 während der Evakuierung der Deutschen aus dem Gebiet versenkt worden. Es wurden dort schon zahlreiche archäologische Expeditionen durchgeführt, doch ohne Erfolg.";
    /// <summary>
    /// Reward line with a {0} slot for the payout.
    /// </summary>
    [System.NonSerialized]
    public static string str_treasureGain = "Der erfolgreiche Abschluss dieses Quests bringt dir {0} ein.";
    /// <summary>
    /// Messages about diving gear and oxygen. Those with {0} take an amount of seconds or a refill
    /// price. Several end in a space so another sentence can be appended.
    /// </summary>
    [System.NonSerialized]
    public static string str_haveGear = "Deine Tauchausrüstung enthält noch Luft für {0} Sekunden. Du musst keine neue Tauchausrüstung kaufen. ";
    [System.NonSerialized]
    public static string str_nohaveGear = "Geh zum Ausgaben-Reiter und kaufe eine Tauchausrüstung, um nach dem Schatz zu suchen. ";
    [System.NonSerialized]
    public static string str_notenoughGear = "Deine aktuelle Tauchausrüstung enthält noch Luft für {0} Sekunden. ";
    [System.NonSerialized]
    public static string str_fillGear = "Du kannst zum Preis von {0} Sauerstoff nachfüllen. Gehe dazu zum Ausgaben-Reiter. ";
    [System.NonSerialized]
    public static string str_treasureFollowRadar = "Suche mithilfe des Radars nach der Tauchstelle und fahre so dicht wie möglich heran.";
    /// <summary>
    /// Labels for oxygen and depth, followed by end-of-dive messages. outofoxygene and diveAborted
    /// each take a {0} reputation percentage. diveSuccess takes {0} for the money and {1} for the
    /// percentage, in that argument order.
    /// </summary>
    [System.NonSerialized]
    public static string str_oxygene = "Sauerstoffvorrat";
    [System.NonSerialized]
    public static string str_depth = "Tiefe";
    [System.NonSerialized]
    public static string str_outofoxygene = "Schatzsuche abgebrochen – Sauerstoff ist aufgebraucht! Ansehen sinkt um {0} %.\nFahre zum nächsten Hafen.";
    [System.NonSerialized]
    public static string str_diveAborted = "Du hast die Schatzsuche abgebrochen. Ansehen sinkt um {0} %.\nFahre zum nächsten Hafen.";
    [System.NonSerialized]
    public static string str_diveSuccess = "Schatzsuche erfolgreich! Du bist um die Geldsumme {0} und Ansehen steigt um {1}%.\nFahre jetzt zum nächsten Hafen.";
    [System.NonSerialized]
    public static string str_BoundsReached = "Du hast die Grenze des Unterwasserbereichs erreicht ...";
    [System.NonSerialized]
    public static string str_treasureSeek = "Schatzsuche! Suche auf dem Radar nach der Tauchstelle ...";
    /// <summary>
    /// Headings and parts of the voyage summary. c_str10b starts with a percent sign to follow the
    /// docking score appended to c_str10a, and has a {0} slot for seconds. c_str10c, c_str10d,
    /// c_str12b to c_str12e and c_str12g each start with a line break, so every appended part
    /// begins on a new line.
    /// </summary>
    [System.NonSerialized]
    public static string str_earningsBreakdown = "Einnahmenanalyse:";
    [System.NonSerialized]
    public static string str_statistics = "Statistik:";
    [System.NonSerialized]
    public static string c_str10a = "Anlegetechnik: ";
    [System.NonSerialized]
    public static string c_str10b = "%\nZeit : {0} Sekunden";
    [System.NonSerialized]
    public static string c_str10c = "\nAnsehen gestiegen um:";
    [System.NonSerialized]
    public static string c_str10d = "\nAnsehen gesunken um: ";
    [System.NonSerialized]
    public static string c_str12a = "Kundenentgelt:";
    [System.NonSerialized]
    public static string c_str12b = "\nAbzug für verfehlte Missionen: ";
    [System.NonSerialized]
    public static string c_str12c = "\nMieteinnahmen: ";
    [System.NonSerialized]
    public static string c_str12d = "\nBootslizenzeinnahmen: ";
    [System.NonSerialized]
    public static string c_str12e = "\nHafengebühren: ";
    [System.NonSerialized]
    public static string c_str12f = "GESAMT:";
    [System.NonSerialized]
    public static string c_str12g = "\nKunde von Bord gegangen! Diesmal hast du nichts verdient.";
    /// <summary>
    /// A warning when the player cannot pay the docking fee, followed by the single currency
    /// character appended to money values.
    /// </summary>
    [System.NonSerialized]
    public static string str_notEnoughToDock = "Achtung: Du hast nicht genug Geld, um die Anlegegebühr in diesem Hafen zu bezahlen!";
    [System.NonSerialized]
    public static string moneySymbol = "¢";
    /// <summary>
    /// Recovery messages. str_backToWater has a {0} countdown slot and str_sinking has a {0} slot
    /// for the repair cost.
    /// </summary>
    [System.NonSerialized]
    public static string str_backToWater = "Zurück ins Wasser in {0} Sekunden ...";
    [System.NonSerialized]
    public static string str_resetPosition = "Drücke 'R', um deine Position zurückzusetzen.";
    [System.NonSerialized]
    public static string str_outOfBounds = "Du bist außerhalb der Weltgrenze ...";
    [System.NonSerialized]
    public static string str_sinking = "Dein Boot sinkt wegen zu großer Schäden!\nDie Reparatur kostet {0}.\nDu wirst jetzt zur nächsten Werft teleportiert ...";
    /// <summary>
    /// Texts for saving and waiting; each puts its first line before a line break.
    /// </summary>
    [System.NonSerialized]
    public static string str_savingHighScore = "Bitte warten ...\nSpeichert in der Hall of Fame ...";
    [System.NonSerialized]
    public static string str_savingPreferences = "Bitte warten ...\nSpeichert Spieleinstellungen ...";
    [System.NonSerialized]
    public static string str_please_wait = "Bitte warten ...";
    [System.NonSerialized]
    public static string str_exiting = "Spiel beenden";
    /// <summary>
    /// Texts for exit confirmation and the pause menu, followed by the checkpoint notice, the
    /// only-in-port boat rule and the game-over line.
    /// </summary>
    [System.NonSerialized]
    public static string str_areYouSure = "Du verlierst sämtlichen Fortschritt seit dem letzten Kontrollpunkt. Bist du sicher?";
    [System.NonSerialized]
    public static string str_NoGameSaved = "Noch keine Spielstände vorhanden.";
    [System.NonSerialized]
    public static string c_str11 = "Die Reise ist gescheitert!\nDie Zeit ist abgelaufen.";
    [System.NonSerialized]
    public static string str_ControlsHelp = "Spielsteuerung";
    [System.NonSerialized]
    public static string str_Continue = "Fortsetzen ...";
    [System.NonSerialized]
    public static string str_backToMenu = "Zurück zum Menü";
    [System.NonSerialized]
    public static string str_checkpoint = "Kontrollpunkt gespeichert";
    [System.NonSerialized]
    public static string str_only_port = "Ein neues Boot kannst du nur im Hafen kaufen.";
    [System.NonSerialized]
    public static string str_terminateGame = "Du hast kein Geld mehr! Deine Reise endet hier ...";
    /// <summary>
    /// Display names for the four camera modes.
    /// </summary>
    [System.NonSerialized]
    public static string _orbit_camera = "Orbitkamera";
    [System.NonSerialized]
    public static string _action_camera = "Aktionskamera";
    [System.NonSerialized]
    public static string _onboard_camera = "Bordkamera";
    [System.NonSerialized]
    public static string _firstperson_camera = "Ego-Kamera";
    /// <summary>
    /// Texts for the update dialog: a title, a two-line message, and three answers meaning yes, not
    /// now and never.
    /// </summary>
    [System.NonSerialized]
    public static string str_update_title = "VERSIONS-UPDATE";
    [System.NonSerialized]
    public static string str_update = "Es steht eine neuere Version von The Good Life zum Download zur Verfugung.\nWillst du sie von der Update Page downloaden?";
    [System.NonSerialized]
    public static string str_update_Yes = "Ja";
    [System.NonSerialized]
    public static string str_update_No = "Jetzt nicht";
    [System.NonSerialized]
    public static string str_update_Skip = "Nein, niemals";
    /// <summary>
    /// Fifty-two port names, str_port0 to str_port51, numbered from 0.
    /// </summary>
    [System.NonSerialized]
    public static string str_port0 = "Coral Cove";
    [System.NonSerialized]
    public static string str_port1 = "Kallinigo";
    [System.NonSerialized]
    public static string str_port2 = "Canouan";
    [System.NonSerialized]
    public static string str_port3 = "Port-Au-Vins";
    [System.NonSerialized]
    public static string str_port4 = "Turtle Bay";
    [System.NonSerialized]
    public static string str_port5 = "Yokataan";
    [System.NonSerialized]
    public static string str_port6 = "Vendi-Bar";
    [System.NonSerialized]
    public static string str_port7 = "Cabo Wabo";
    [System.NonSerialized]
    public static string str_port8 = "Waters Edge";
    [System.NonSerialized]
    public static string str_port9 = "Taku";
    [System.NonSerialized]
    public static string str_port10 = "Ichiban";
    [System.NonSerialized]
    public static string str_port11 = "Tako Kichi";
    [System.NonSerialized]
    public static string str_port12 = "Waikiki";
    [System.NonSerialized]
    public static string str_port13 = "Tempest Bay";
    [System.NonSerialized]
    public static string str_port14 = "Paddy West";
    [System.NonSerialized]
    public static string str_port15 = "Hana Mae";
    [System.NonSerialized]
    public static string str_port16 = "Bucaroo";
    [System.NonSerialized]
    public static string str_port17 = "Crows Nest";
    [System.NonSerialized]
    public static string str_port18 = "Catallina";
    [System.NonSerialized]
    public static string str_port19 = "Vera Cruise";
    [System.NonSerialized]
    public static string str_port20 = "La Ballina";
    [System.NonSerialized]
    public static string str_port21 = "Pacifico";
    [System.NonSerialized]
    public static string str_port22 = "Cruz del Sur";
    [System.NonSerialized]
    public static string str_port23 = "Shangri-La-Turm";
    [System.NonSerialized]
    public static string str_port24 = "Venom-Turm";
    [System.NonSerialized]
    public static string str_port25 = "Hyperion-Turm";
    [System.NonSerialized]
    public static string str_port26 = "Rosetta-Stein";
    [System.NonSerialized]
    public static string str_port27 = "Lilimar";
    [System.NonSerialized]
    public static string str_port28 = "Zephyr-Mond";
    [System.NonSerialized]
    public static string str_port29 = "Puk-Pyramide";
    [System.NonSerialized]
    public static string str_port30 = "Saga-Tempel";
    [System.NonSerialized]
    public static string str_port31 = "Pakaa-Tempel";
    [System.NonSerialized]
    public static string str_port32 = "Samora-Tempel";
    [System.NonSerialized]
    public static string str_port33 = "Rama-Tempel";
    [System.NonSerialized]
    public static string str_port34 = "Naxos-Tempel";
    [System.NonSerialized]
    public static string str_port35 = "Happy Valley";
    [System.NonSerialized]
    public static string str_port36 = "Brizzy Bee";
    [System.NonSerialized]
    public static string str_port37 = "Kaledonien";
    [System.NonSerialized]
    public static string str_port38 = "Lands End";
    [System.NonSerialized]
    public static string str_port39 = "Blaue Lagune";
    [System.NonSerialized]
    public static string str_port40 = "BluFish Place";
    [System.NonSerialized]
    public static string str_port41 = "Saint Bernard";
    [System.NonSerialized]
    public static string str_port42 = "Cafe au Lake";
    [System.NonSerialized]
    public static string str_port43 = "Cazun-Riff";
    [System.NonSerialized]
    public static string str_port44 = "Coco Solo";
    [System.NonSerialized]
    public static string str_port45 = "Four Seasons";
    [System.NonSerialized]
    public static string str_port46 = "Le Mirage";
    [System.NonSerialized]
    public static string str_port47 = "El Paradis";
    [System.NonSerialized]
    public static string str_port48 = "Jalapeno";
    [System.NonSerialized]
    public static string str_port49 = "Pura Vida";
    [System.NonSerialized]
    public static string str_port50 = "Casino Palace";
    [System.NonSerialized]
    public static string str_port51 = "Majestic";
    /// <summary>
    /// Unity calls Awake once for each instance when its object loads, so any scene holding this
    /// component reruns it. Because it is virtual, a subclass that overrides it without calling the
    /// base version would skip both the reset and the loading from PlayerPrefs.
    /// </summary>
    public virtual void Awake()
    {
        // Each setting gets a known default before loading. Loading below assigns only some of
        // these fields, so _player_hero, _new_game, _backFromGame and _user_settings keep exactly
        // these reset values whichever branch runs.
        _player_hero = 0;
        _playerName = string.Empty;
        // This must be set before the comparison and the log lines below read _version. Left null,
        // the comparison would fail on every run and erase the stored preferences each time.
        StartGame._version = "v.1.0.62";
        _new_game = true;
        StartGame._backFromGame = false;
        _game_level = 0;
        _game_style = 0;
        _game_shadows = true;
        _game_AA = false;
        _game_DOF = false;
        _user_settings = string.Empty;
        // Reading a missing key does not throw: GetString returns its default value, which then
        // goes through the same inequality test as a real stored version.
        string s = UnityEngine.PlayerPrefs.GetString("TGL Version");
        UnityEngine.Debug.Log("@@ STARTGAME: installed version: " + s + ", this version: " + _version);
        // This is plain string inequality, not ordering. A stored version that is older, newer or
        // simply written differently all count as a change and trigger the wipe.
        if (s != _version)
        {
            // Erases every PlayerPrefs key, not just this class's own. "Player Name" goes too, so
            // the HasKey test below fails and the first-run branch runs. The wipe has to come
            // before loading; otherwise stale values would already sit in the fields.
            UnityEngine.PlayerPrefs.DeleteAll();
        }
        // The presence of "Player Name" is the only sign of a returning player. The other keys are
        // not checked one by one, and any that are missing read as 0 through GetInt.
        if (UnityEngine.PlayerPrefs.HasKey("Player Name"))
        {
            StartGame._firstTime = false;
            // These three loads copy stored values directly, with no range check, so a stored
            // level or style outside the expected choices reaches the fields unchanged.
            _playerName = UnityEngine.PlayerPrefs.GetString("Player Name");
            _game_level = UnityEngine.PlayerPrefs.GetInt("Game Level");
            _game_style = UnityEngine.PlayerPrefs.GetInt("Game Style");
            // Ints stored as 1 decode to true and any other value to false. Example: a profile
            // saved with shadows off holds 0 and gives false. A profile with no such key also
            // reads 0 and turns shadows off, even though the reset set them on.
            if (UnityEngine.PlayerPrefs.GetInt("Game Shadows") == 1)
            {
                StartGame._game_shadows = true;
            }
            else
            {
                StartGame._game_shadows = false;
            }
            // Same rule as for shadows: only a stored 1 turns antialiasing on.
            if (UnityEngine.PlayerPrefs.GetInt("Game AA") == 1)
            {
                StartGame._game_AA = true;
            }
            else
            {
                StartGame._game_AA = false;
            }
            // Same rule again for depth of field.
            if (UnityEngine.PlayerPrefs.GetInt("Game DOF") == 1)
            {
                StartGame._game_DOF = true;
            }
            else
            {
                StartGame._game_DOF = false;
            }
            UnityEngine.Debug.Log("@@ Old User: Version: " + _version + "  Name: " + _playerName + "  Level: " + _game_level + " Style:  " + _game_style);
        }
        else
        {
            // No profile was found, so the reset defaults stay as they are: empty name, level 0,
            // style 0, shadows on, antialiasing and depth of field off.
            StartGame._firstTime = true;
            UnityEngine.Debug.Log("@@ STARTGAME: First time: Version: " + _version + "  Name: " + _playerName + "  Level: " + _game_level + " Style:  " + _game_style);
        }
    }
    public virtual void Main()
    {
    }
}
