/*
 * Supplies UI text in eight languages from one instance that is created the first time Instance is
 * read. Hard-coded tables map string keys to translated text, one table per language. On
 * construction the starting language comes from a saved PlayerPrefs integer if there is one, or
 * otherwise from the device language, and currLanguageDict is pointed at the matching table. The
 * getLang overloads read only currLanguageDict and optionally pass the text through string.Format.
 * change swaps that reference and saves the choice, so currLanguage and currLanguageDict together
 * are the shared state every lookup depends on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds every translation table as an instance field, so the tables exist once, inside the object
/// that Instance returns. The constructor is private, so code outside the class cannot build a
/// second copy.
/// </summary>
public class MyI18N {
    //自身对象
    private static readonly MyI18N _instance;

    //构造函数
    static MyI18N() {
        // The class declares an explicit static constructor, so this runs once, the first time
        // Instance is read and not earlier. The PlayerPrefs and Application calls in the private
        // constructor therefore happen at that moment, on whichever thread made that first read.
        _instance = new MyI18N();
    }

    //公共访问点
    public static MyI18N Instance {
        // Returns the same object on every call. All callers share its currLanguage and
        // currLanguageDict, so a language change made through one caller is seen by every other
        // caller on its next getLang.
        get { return _instance; }
    }

    /// <summary>
    /// Each member's number is what change stores in PlayerPrefs and what the constructor casts
    /// back. Numbers follow declaration order: English 0, Chinese 1, German 2, Spanish 3,
    /// Portuguese 4, French 5, Japanese 6, Korean 7. Inserting or reordering members shifts these
    /// numbers, so an already saved 2 would then select a different language.
    /// </summary>
    public enum LanguageType {
        /// <summary>
        /// English comes first, so it is number 0 even though getDefault only reaches it as the
        /// fallback.
        /// </summary>
        English,
        Chinese,
        German, //德
        Spanish, //西班牙
        Portuguese, //葡萄牙语
        French, //法语
        Japanese, //日本语
        Korean, //韩语
    }

    /// <summary>
    /// This Chinese starting value never reaches callers, because both constructor branches assign
    /// currLanguage before the constructor returns. Writing this public field directly does not
    /// move currLanguageDict, whereas change updates both together.
    /// </summary>
    public LanguageType currLanguage = LanguageType.Chinese;
    /// <summary>
    /// Holds a reference to one of the lang_ tables, not a copy. An Add or indexer write through it
    /// edits that table, and the edit is seen again after switching away and back. Set only in the
    /// constructor and in change.
    /// </summary>
    public Dictionary<string, string> currLanguageDict;

    /// <summary>
    /// Filled in the constructor after the field initializers have run, with one entry for each of
    /// the eight LanguageType members. Both the constructor and change index it with currLanguage,
    /// so a member left without an entry would throw KeyNotFoundException at either place.
    /// </summary>
    public Dictionary<LanguageType, Dictionary<string, string>> languageTypeDict;

    /// <summary>
    /// Chinese table, selected for LanguageType.Chinese (stored value 1) or for any of the three
    /// Chinese system languages. Keys are grouped by screen under the // headers. Entries
    /// containing {0} have it filled only through the getLang overloads that take arguments; the
    /// single-argument getLang returns them with the braces still in the text.
    /// </summary>
    public Dictionary<string, string> lang_cn = new Dictionary<string, string>() {
        {"nextNiu_factory", "当达到{0}级时，资金收益翻倍"},
        {"nextNiu_spawn", "当达到{0}级时，最大供应量+5"},
        {"nextNiu_mech", "当达到{0}级时，功率翻倍"},

        //button
        {"button_equip", "装备"},
        {"button_unequip", "卸载"},
        {"button_obtain", "获取"},
        {"button_confirm", "确定"},
        //achv
        {"achv_tapCount", "点击次数"},
        {"achv_upCount", "升级次数"},
        {"achv_playTimeTotal", "游戏时长"},

        {"achv_buyCount", "累计购买箱子数量"},
        {"achv_getMoney", "累计金额" },
        {"achv_strengthCount", "强化次数"},
        {"achv_saleCount", "公司出售次数"},
        {"achv_rewardCount", "奖励点击次数"},
        {"achv_TVCount", "广告观看次数"},
        {"achv_rate", "给个好评"},

        {"achv_title", "成就"},
        {"achv_title2", "观看广告吗"},
        {"achv_button_max", "最大值"},

        //factory
        {"factory_title", "工厂"},
        {"factory_MoneyBonus", "资金收入"},
        {"factory_tapPower", "点击伤害"},
        //shop
        {"shop_title", "商店"},
        {"shop_box1", "免费包裹"},
        {"shop_box2", "黑铁宝箱"},
        {"shop_box3", "白银宝箱"},
        {"shop_box4", "黄金宝箱"},
        {"shop_box5", "紫金宝箱"},
        {"shop_openLiji", "立即打开"},
        {"shop_open", "打开"},
        {"shop_open_title", "您打开了{0}"},
        //spawn
        {"spawn_title", "挖矿机" },
        {"spawn_miningSpeed", "挖矿速度"},
        {"spawn_maximum", "最大供应量"},
        //strength
        {"strength_title","强化" },
        {"strength_level", "强化等级"},
        {"strength_success_rate", "成功率"},
        {"strength_chip", "碎片"},
        { "strength_success","强化成功" },
        { "strength_fail", "强化失败"},
        //bank
        {"bank_title", "银行" },
        { "bank_sale_label","向银行出售你的工厂"},
        {"bank_sale_label2", "工厂等级达到{0}级才能出售"},
        {"bank_moneyBonus", "资金收益" },
        {"bank_luck", "幸运值"},
        { "bank_sale","出售"},
        { "bank_success","出售成功"},
        //setting
        { "setting_title","设置"},
        { "setting_hp_close","关闭血量显示"},
        {"setting_hp_open","打开血量显示" },

        //level
        { "level","等级"},
        { "upgrade","升级"},
        { "release","解除"},
        { "power","功率"},
        { "speed","速率"},
        { "bonus_power","功率追加"},

        //give
        {"give_title","奖励包"},
        {"give_moneytext","赠送您一些钱"},
        {"give_diamondtext","赠送您一些钻石"},
        //login
        { "login_dl_title","登陆奖励"},
        { "login_dl_text","这是您今天的登陆奖励"},
        {"login_button_text","收下" },
        {"login_lx_title","离线收益"},
        { "login_lx_text","这是您的离线收益"},


    };

    /// <summary>
    /// English table, chosen for LanguageType.English (stored value 0) and by getDefault for every
    /// system language it does not match. For example, getLang("nextNiu_spawn", 50) yields "Add 5
    /// supplies at level 50", while getLang("shop_open_title") alone yields "You Opened {0}"
    /// unchanged.
    /// </summary>
    public Dictionary<string, string> lang_en = new Dictionary<string, string>() {
        {"nextNiu_factory", "Money gain doubles at level {0}"},
        {"nextNiu_spawn", "Add 5 supplies at level {0}"},
        {"nextNiu_mech", "Power x2 at level {0}"},
        //button
        {"button_equip", "Equip"},
        {"button_unequip", "Uninstall"},
        {"button_obtain", "Obtain"},
        {"button_confirm", "OK"},
        //achv
        {"achv_tapCount", "Total taps"},
        {"achv_upCount", "Total Upgrades"},
        {"achv_playTimeTotal", "Total Game Time"},
        {"achv_buyCount", "Total buy chest"},
        {"achv_getMoney", "Sum of the Money" },
        {"achv_strengthCount", "Total Strengthen"},
        {"achv_saleCount", "Counts of Selling a Company"},
        {"achv_rewardCount", "Counts of Reward clicks"},
        {"achv_TVCount", "Ad Views"},
        {"achv_rate", "Give 5 stars"},
        {"achv_title", "Achievement"},
        {"achv_title2", "Watching ads"},
        {"achv_button_max", "Max"},
        //factory
        {"factory_title", "Factory"},
        {"factory_MoneyBonus", "Money Bonus"},
        {"factory_tapPower", "Tap Power"},
        //shop
        {"shop_title", "Shop"},
        {"shop_box1", "Free Box"},
        {"shop_box2", "Iron Chest"},
        {"shop_box3", "Silver Chest"},
        {"shop_box4", "Gold Chest"},
        {"shop_box5", "Crystal Chest"},

        {"shop_openLiji", "Open"},
        {"shop_open", "Open"},
        {"shop_open_title", "You Opened {0}"},
        //spawn
        {"spawn_title", "Miner" },
        {"spawn_miningSpeed", "Mining Speed"},
        {"spawn_maximum", "Max Supply"},
        //strength
        {"strength_title","Strengthen" },
        {"strength_level", "Strengthen Level"},
        {"strength_success_rate", "Success Rate"},
        { "strength_chip","Shard"},
        { "strength_success","Success" },
        { "strength_fail", "Failure"},
        //bank
        {"bank_title", "Bank" },
        { "bank_sale_label","Sell your Factory to the Bank"},
        {"bank_sale_label2", "Factory Level of {0} can be Sold"},
        {"bank_moneyBonus", "Money Bonus" },
        {"bank_luck", "Lucky"},
        { "bank_sale","Sell"},
        { "bank_success","Sell Success"},
        //setting
        { "setting_title","Setting"},
        { "setting_hp_close","Turn off HP Display"},
        {"setting_hp_open","Turn on HP Display" },
        //level
        { "level","Level"},
        { "upgrade","Upgrade"},
        { "release","Release"},
        { "power","Power"},
        { "speed","Speed"},
        { "bonus_power","Bonus Power"},

        //give
        {"give_title","Reward Package"},
        {"give_moneytext","Give you some money"},
        {"give_diamondtext","Give you some money Diamond"},
        //login
        { "login_dl_title","Login Reward"},
        { "login_dl_text","This is your Login Reward today"},
        {"login_button_text","Receive" },
        {"login_lx_title","Offline Revenue"},
        { "login_lx_text","This is your Offline Revenue"},

    };

    /// <summary>
    /// German table, chosen for stored value 2 or for SystemLanguage.German. getLang returns each
    /// value exactly as written here. A key absent from this table fails only while German is the
    /// current language; lookups in the other tables are unaffected.
    /// </summary>
    public Dictionary<string, string> lang_German = new Dictionary<string, string>() {
        {"nextNiu_factory", "Wenn das Niveau von {0} erreicht ist, verdoppelt sich der Kapitalgewinn"},
        {"nextNiu_spawn", "Bei Erreichen des Niveaus von {0} beträgt die maximale Versorgung +5"},
        {"nextNiu_mech", "Bei Erreichen des Niveaus von {0} verdoppelt sich die Leistung"},
        //button
        {"button_equip", "Equipment"},
        {"button_unequip", "Deinstallieren"},
        {"button_obtain", "Get"},
        {"button_confirm", "OK"},
        //achv
        {"achv_tapCount", "Clicks"},
        {"achv_upCount", "Upgrades"},
        {"achv_playTimeTotal", "Spieldauer"},

        {"achv_buyCount", "Kumulierte Anzahl gekaufter Kartons"},
        {"achv_getMoney", "Kumulativer Betrag" },
        {"achv_strengthCount", "Strengths"},
        {"achv_saleCount", "Anzahl der Unternehmensverkäufe"},
        {"achv_rewardCount", "Belohnungsklicks"},
        {"achv_TVCount", "Anzeigenansichten"},
        {"achv_rate", "Gib einen guten Kommentar"},
        {"achv_title", "Achievement"},
        {"achv_title2", "Anzeigen ansehen"},
        {"achv_button_max", "Max"},
        //factory
        {"factory_title", "Factory"},
        {"factory_MoneyBonus", "Fondserträge"},
        {"factory_tapPower", "Klickschaden"},
        //shop
        {"shop_title", "Shop"},
        {"shop_box1", "Kostenloses Paket"},
        {"shop_box2", "Black Iron Treasure Box"},
        {"shop_box3", "Silver Treasure Box"},
        {"shop_box4", "Gold Treasure Box"},
        {"shop_box5", "Purple Gold Box"},
        {"shop_openLiji", "Jetzt öffnen"},
        {"shop_open", "Open"},
        {"shop_open_title", "Sie haben {0} geöffnet"},
        //spawn
        {"spawn_title", "Miner" },
        {"spawn_miningSpeed", "Mining speed"},
        {"spawn_maximum", "Maximaler Vorrat"},
        //strength
        {"strength_title","Stärkung" },
        {"strength_level", "Stärke stärken"},
        {"strength_success_rate", "Erfolgsrate"},
        { "strength_chip","Scherbe"},
        { "strength_success","Erfolg stärken" },
        { "strength_fail", "Stärke fehlgeschlagen"},
        //bank
        {"bank_title", "Bank" },
        { "bank_sale_label","Verkaufe deine Fabrik an die Bank"},
        {"bank_sale_label2", "Eine Fabrikstufe von {0} kann verkauft werden"},
        {"bank_moneyBonus", "Finanzierungserlös" },
        {"bank_luck", "Glückswert"},
        { "bank_sale","Sale"},
        { "bank_success","Verkauf erfolgreich"},
        //setting
        { "setting_title","settings"},
        { "setting_hp_close","HP Display schließen"},
        {"setting_hp_open","HP Display einschalten" },
        //level
        { "level","level"},
        { "upgrade","Upgrade"},
        { "release","Release"},
        { "power","Macht"},
        { "speed","Geschwindigkeit"},
        { "bonus_power","Power Addition"},
        //give
        {"give_title","Belohnungspaket"},
        {"give_moneytext","Gib dir etwas Geld"},
        {"give_diamondtext","Gib dir ein paar Diamanten"},
        //login
        { "login_dl_title","Login Belohnung"},
        { "login_dl_text","Dies ist Ihre heutige Login-Belohnung"},
        {"login_button_text","Receive" },
        {"login_lx_title","Offline-Einnahmen"},
        { "login_lx_text","Dies ist Ihr Offline-Umsatz"},
    };
    /// <summary>
    /// Spanish table, chosen for stored value 3 or for SystemLanguage.Spanish. Its {0} entries are
    /// filled through the argument-taking getLang overloads, the same way as in the other tables.
    /// </summary>
    public Dictionary<string, string> lang_Spanish = new Dictionary<string, string>() {
        {"nextNiu_factory", "Cuando se alcanza el nivel de {0}, la ganancia de capital se duplica"},
        {"nextNiu_spawn", "Al alcanzar el nivel de {0}, el suministro máximo +5"},
        {"nextNiu_mech", "Al alcanzar el nivel de {0}, duplica el poder"},
        //button
        {"button_equip", "Equipo"},
        {"button_unequip", "Desinstalar"},
        {"button_obtain", "Get"},
        {"button_confirm", "OK"},
        //achv
        {"achv_tapCount", "Clics"},
        {"achv_upCount", "Actualizaciones"},
        {"achv_playTimeTotal", "Duración del juego"},

        {"achv_buyCount", "Número acumulado de cajas compradas"},
        {"achv_getMoney", "Cantidad acumulada" },
        {"achv_strengthCount", "Fortalezas"},
        {"achv_saleCount", "Número de ventas de la empresa"},
        {"achv_rewardCount", "Recompensar clics"},
        {"achv_TVCount", "Vistas de anuncios"},
        {"achv_rate", "Dé un buen comentario"},
        {"achv_title", "Achievement"},
        {"achv_title2", "Viendo anuncios"},
        {"achv_button_max", "Máx"},
        //factory
        {"factory_title", "Factory"},
        {"factory_MoneyBonus", "ingresos de fondos"},
        {"factory_tapPower", "Daño de clic"},
        //shop
        {"shop_title", "Shop"},
        {"shop_box1", "Paquete gratuito"},
        {"shop_box2", "Iron Treasure Box"},
        {"shop_box3", "Silver Treasure Box"},
        {"shop_box4", "Gold Treasure Box"},
        {"shop_box5", "Caja de oro púrpura"},
        {"shop_openLiji", "Abierto ahora"},
        {"shop_open", "Open"},
        {"shop_open_title", "Has abierto {0}"},
        //spawn
        {"spawn_title", "Miner" },
        {"spawn_miningSpeed", "Velocidad de minería"},
        {"spawn_maximum", "Oferta máxima"},
        //strength
        {"strength_title","Fortalecimiento" },
        {"strength_level", "Fortalecer nivel"},
        {"strength_success_rate", "Tasa de éxito"},
        { "strength_chip","Fragmento"},
        { "strength_success","Fortalecimiento del éxito" },
        {"strength_fail", "Fuerza fallida"},
        //bank
        {"bank_title", "Bank" },
        { "bank_sale_label","Vende tu fábrica al banco"},
        {"bank_sale_label2", "Se puede vender un nivel de fábrica de {0}"},
        {"bank_moneyBonus", "Fondos recaudados" },
        {"bank_luck", "valor afortunado"},
        { "bank_sale","Sale"},
        { "bank_success","Venta exitosa"},
        //setting
        { "setting_title","setting"},
        { "setting_hp_close","Cerrar pantalla HP"},
        {"setting_hp_open","Activar pantalla HP" },
        //level
        { "level","nivel"},
        { "upgrade","Actualizar"},
        { "release","Release"},
        { "power","poder"},
        { "speed","velocidad"},
        { "bonus_power","Power sum"},
        //give
        {"give_title","Paquete de recompensas"},
        {"give_moneytext","Darte algo de dinero"},
        {"give_diamondtext","Darte algunos diamantes"},
        //login
        { "login_dl_title","Recompensa de inicio de sesión"},
        { "login_dl_text","Esta es tu recompensa de inicio de sesión hoy"},
        {"login_button_text","Recibir" },
        {"login_lx_title","Ingresos sin conexión"},
        { "login_lx_text","Este es su ingreso fuera de línea"},
    };

    /// <summary>
    /// Portuguese table, chosen for stored value 4 or for SystemLanguage.Portuguese. For example,
    /// getLang("bank_sale_label2", 20) here gives "Um nível de fábrica de 20 pode ser vendido".
    /// </summary>
    public Dictionary<string, string> lang_Portuguese = new Dictionary<string, string>() {
        {"nextNiu_factory", "Quando o nível de {0} é atingido, o ganho de capital dobra"},
        {"nextNiu_spawn", "Ao atingir o nível de {0}, o suprimento máximo de +5"},
        {"nextNiu_mech", "Ao atingir o nível de {0}, o poder dobra"},
        //button
        {"button_equip", "Equipment"},
        {"button_unequip", "Desinstalar"},
        {"button_obtain", "Get"},
        {"button_confirm", "OK"},
        //achv
        {"achv_tapCount", "Cliques"},
        {"achv_upCount", "Atualizações"},
        {"achv_playTimeTotal", "Duração do jogo"},

        {"achv_buyCount", "Número acumulado de caixas compradas"},
        {"achv_getMoney", "Valor acumulado" },
        {"achv_strengthCount", "Pontos fortes"},
        {"achv_saleCount", "Número de vendas da empresa"},
        {"achv_rewardCount", "Cliques em recompensa"},
        {"achv_TVCount", "Visualizações de anúncio"},
        {"achv_rate", "Dê um bom comentário"},
        {"achv_title", "Achievement"},
        {"achv_title2", "Assistindo a anúncios"},
        {"achv_button_max", "Máx"},
        //factory
        {"factory_title", "Factory"},
        {"factory_MoneyBonus", "rendimento do fundo"},
        {"factory_tapPower", "Danos por clique"},
        //shop
        {"shop_title", "Shop"},
        {"shop_box1", "Pacote gratuito"},
        {"shop_box2", "Caixa de Tesouro de Ferro Negro"},
        {"shop_box3", "Silver Treasure Box"},
        {"shop_box4", "Gold Treasure Box"},
        {"shop_box5", "Purple Gold Box"},
        {"shop_openLiji", "Aberto agora"},
        {"shop_open", "Open"},
        {"shop_open_title", "Você abriu {0}"},
        //spawn
        {"spawn_title", "Miner" },
        {"spawn_miningSpeed", "Velocidade de mineração"},
        {"spawn_maximum", "fornecimento máximo"},
        //strength
        {"strength_title","Fortalecendo" },
        {"strength_level", "Reforçar nível"},
        {"strength_success_rate", "Taxa de sucesso"},
        { "strength_chip","Shard"},
        { "strength_success","Fortalecendo o sucesso" },
        { "strength_fail", "Força falhou"},
        //bank
        {"bank_title", "Bank" },
        { "bank_sale_label","Venda sua fábrica ao banco"},
        {"bank_sale_label2", "Um nível de fábrica de {0} pode ser vendido"},
        {"bank_moneyBonus", "Produto continua" },
        {"bank_luck", "valor da sorte"},
        { "bank_sale","Sale"},
        { "bank_success","Sell successful"},
        //setting
        { "setting_title","setting"},
        { "setting_hp_close","Feche o monitor HP"},
        {"setting_hp_open","Ativar o monitor HP" },
        //level
        { "level","nível"},
        { "upgrade","Upgrade"},
        { "release","Release"},
        { "power","poder"},
        { "speed","velocidade"},
        { "bonus_power","Adição de energia"},
        //give
        {"give_title","pacote de recompensa"},
        {"give_moneytext","Dê-lhe algum dinheiro"},
        {"give_diamondtext","Dê alguns diamantes"},
        //login
        { "login_dl_title","Recompensa de login"},
        { "login_dl_text","Este é seu prêmio de login hoje"},
        {"login_button_text","Receive" },
        {"login_lx_title","Receita offline"},
        { "login_lx_text","Esta é sua receita offline"},
    };

    /// <summary>
    /// French table, chosen for stored value 5 or for SystemLanguage.French. A key read through
    /// getLang must exist here while French is current, or the lookup throws.
    /// </summary>
    public Dictionary<string, string> lang_French = new Dictionary<string, string>() {
        {"nextNiu_factory", "Lorsque le niveau de {0} est atteint, la plus-value double"},
        {"nextNiu_spawn", "Lorsque vous atteignez le niveau de {0}, l'approvisionnement maximum +5"},
        {"nextNiu_mech", "Lorsque vous atteignez le niveau de {0}, la puissance double"},
        //button
        {"button_equip", "Equipment"},
        {"button_unequip", "Désinstaller"},
        {"button_obtain", "Get"},
        {"button_confirm", "OK"},
        //achv
        {"achv_tapCount", "Clicks"},
        {"achv_upCount", "Upgrades"},
        {"achv_playTimeTotal", "Durée du jeu"},

        {"achv_buyCount", "Nombre cumulé de boîtes achetées"},
        {"achv_getMoney", "Montant cumulé" },
        {"achv_strengthCount", "Forces"},
        {"achv_saleCount", "Nombre de ventes de l'entreprise"},
        {"achv_rewardCount", "Récompenses clics"},
        {"achv_TVCount", "Vues des annonces"},
        {"achv_rate", "Donnez un bon commentaire"},
        {"achv_title", "Achievement"},
        {"achv_title2", "Regarder des annonces"},
        {"achv_button_max", "Max"},
        //factory
        {"factory_title", "Factory"},
        {"factory_MoneyBonus", "revenus de fonds"},
        {"factory_tapPower", "Click damage"},
        //shop
        {"shop_title", "Shop"},
        {"shop_box1", "Forfait gratuit"},
        {"shop_box2", "Black Iron Treasure Box"},
        {"shop_box3", "Silver Treasure Box"},
        {"shop_box4", "Gold Treasure Box"},
        {"shop_box5", "Purple Gold Box"},
        {"shop_openLiji", "Ouvrir maintenant"},
        {"shop_open", "Open"},
        {"shop_open_title", "Vous avez ouvert {0}"},
        //spawn
        {"spawn_title", "Miner" },
        {"spawn_miningSpeed", "Mining speed"},
        {"spawn_maximum", "Maximum supply"},
        //strength
        {"strength_title","Strengthening" },
        {"strength_level", "Renforcer le niveau"},
        {"strength_success_rate", "Success rate"},
        { "strength_chip","Shard"},
        { "strength_success","Renforcer le succès" },
        { "strength_fail", "Strength failed"},
        //bank
        {"bank_title", "Bank" },
        { "bank_sale_label","Vendez votre usine à la banque"},
        {"bank_sale_label2", "Un niveau d'usine de {0} peut être vendu"},
        {"bank_moneyBonus", "Produit du financement" },
        {"bank_luck", "lucky value"},
        { "bank_sale","Sale"},
        { "bank_success","Vendre avec succès"},
        //setting
        { "setting_title","setting"},
        { "setting_hp_close","Fermer l'écran HP"},
        {"setting_hp_open","Allumer l'écran HP" },
        //level
        { "level","niveau"},
        { "upgrade","Upgrade"},
        { "release","Release"},
        { "power","puissance"},
        { "speed","vitesse"},
        { "bonus_power","Power addition"},
        //give
        {"give_title","Reward package"},
        {"give_moneytext","Donnez-vous de l'argent"},
        {"give_diamondtext","Donnez-vous des diamants"},
        //login
        { "login_dl_title","Récompense de connexion"},
        { "login_dl_text","Ceci est votre récompense de connexion aujourd'hui"},
        {"login_button_text","Receive" },
        {"login_lx_title","Revenus hors ligne"},
        { "login_lx_text","Il s'agit de vos revenus hors connexion"},
    };

    /// <summary>
    /// Japanese table, chosen for stored value 6 or for SystemLanguage.Japanese. Placeholders may
    /// sit anywhere in the text; string.Format replaces {0} by position, not by where it appears in
    /// the sentence.
    /// </summary>
    public Dictionary<string, string> lang_Japanese = new Dictionary<string, string>() {
        {"nextNiu_factory", "{0}のレベルに達すると、キャピタルゲインは2倍になります"},
        {"nextNiu_spawn", "レベル{0}に達すると、最大供給+5"},
        {"nextNiu_mech", "{0}のレベルに達すると、力が倍になります"},
        //button
        {"button_equip", "機器"},
        {"button_unequip", "アンインストール"},
        {"button_obtain", "ゲット"},
        {"button_confirm", "OK"},
        //achv
        {"achv_tapCount", "クリック"},
        {"achv_upCount", "アップグレード"},
        {"achv_playTimeTotal", "ゲーム期間"},

        {"achv_buyCount", "購入したボックスの累積数"},
        {"achv_getMoney", "累積額" },
        {"achv_strengthCount", "強化時間"},
        {"achv_saleCount", "会社の販売数"},
        {"achv_rewardCount", "報酬クリック"},
        {"achv_TVCount", "広告ビュー"},
        {"achv_rate", "良いコメントを与える"},
        {"achv_title", "実績"},
        {"achv_title2", "広告の視聴"},
        {"achv_button_max", "最大"},
        //factory
        {"factory_title", "工場"},
        {"factory_MoneyBonus", "資金収入"},
        {"factory_tapPower", "クリックダメージ"},
        //shop
        {"shop_title", "ショップ"},
        {"shop_box1", "無料パッケージ"},
        {"shop_box2", "鉄箱"},
        {"shop_box3", "シルバーボックス"},
        {"shop_box4", "ゴールドボックス"},
        {"shop_box5", "クリスタルボックス"},
        {"shop_openLiji", "今すぐ開く"},
        {"shop_open", "開く"},
        {"shop_open_title", "{0}を開いた"},
        //spawn
        {"spawn_title", "マイニングマシン" },
        {"spawn_miningSpeed", "マイニング速度"},
        {"spawn_maximum", "最大供給"},
        //strength
        {"strength_title","強化する" },
        {"strength_level", "拡張レベル"},
        {"strength_success_rate", "成功率"},
        { "strength_chip","シャード"},
        { "strength_success","成功の強化" },
        { "strength_fail", "補強不良"},
        //bank
        {"bank_title", "銀行" },
        { "bank_sale_label","工場を銀行に売る"},
        {"bank_sale_label2", "{0}の工場レベルを販売できます"},
        {"bank_moneyBonus", "資金調達の収益" },
        {"bank_luck", "ラッキーバリュー"},
        { "bank_sale","売る"},
        { "bank_success","販売成功"},
        //setting
        { "setting_title","設定"},
        { "setting_hp_close","HPディスプレイを閉じる"},
        {"setting_hp_open","HPディスプレイをオンにする" },
        //level
        { "level","レベル"},
        { "upgrade","アップグレード"},
        { "release","リリース"},
        { "power","パワー"},
        { "speed","スピード"},
        { "bonus_power","パワーアップ"},
        //give
        {"give_title","特典パッケージ"},
        {"give_moneytext","お金をください"},
        {"give_diamondtext","ダイヤモンドをいくつか贈ってください"},
        //login
        { "login_dl_title","ログイン報酬"},
        { "login_dl_text","今日のログイン報酬です"},
        {"login_button_text","受信" },
        {"login_lx_title","オフライン収益"},
        { "login_lx_text","これはあなたのオフライン収益です"},
    };

    /// <summary>
    /// Korean table, chosen for stored value 7 or for SystemLanguage.Korean. For example,
    /// getLang("nextNiu_spawn", 50) here gives "50 레벨에 도달하면 최대 공급량 +5", with the number placed at
    /// the start of the sentence.
    /// </summary>
    public Dictionary<string, string> lang_Korean = new Dictionary<string, string>() {
        {"nextNiu_factory", "{0} 레벨에 도달하면 자본 이득이 두 배가됩니다"},
        {"nextNiu_spawn", "{0} 레벨에 도달하면 최대 공급량 +5"},
        {"nextNiu_mech", "{0} 레벨에 도달하면 전력이 두 배가됩니다"},
        //button
        {"button_equip", "장비"},
        {"button_unequip", "제거"},
        {"button_obtain", "입수"},
        {"button_confirm", "OK"},
        //achv
        {"achv_tapCount", "클릭 수"},
        {"achv_upCount", "업그레이드"},
        {"achv_playTimeTotal", "게임 시간"},

        {"achv_buyCount", "구매 한 누적 상자 수"},
        {"achv_getMoney", "누적 금액" },
        {"achv_strengthCount", "강도"},
        {"achv_saleCount", "회사 판매 수"},
        {"achv_rewardCount", "보상 클릭 수"},
        {"achv_TVCount", "광고 조회수"},
        {"achv_rate", "좋은 의견 제공"},
        {"achv_title", "업적"},
        {"achv_title2", "광고보기"},
        {"achv_button_max", "최대"},
        //factory
        {"factory_title", "공장"},
        {"factory_MoneyBonus", "펀드 수입"},
        {"factory_tapPower", "클릭 손상"},
        //shop
        {"shop_title", "쇼핑"},
        {"shop_box1", "무료 패키지"},
        {"shop_box2", "철 상자"},
        {"shop_box3", "실버 보물 상자"},
        {"shop_box4", "골드 보물 상자"},
        {"shop_box5", "퍼플 골드 박스"},
        {"shop_openLiji", "지금 열기"},
        {"shop_open", "열기"},
        {"shop_open_title", "{0}을 (를) 열었습니다"},
        //spawn
        {"spawn_title", "광부" },
        {"spawn_miningSpeed", "마이닝 속도"},
        {"spawn_maximum", "최대 공급"},
        //strength
        {"strength_title","강화" },
        {"strength_level", "강도 수준"},
        {"strength_success_rate", "성공률"},
        { "strength_chip","샤드"},
        { "strength_success","강화 성공" },
        { "strength_fail", "강도 실패"},
        //bank
        {"bank_title", "은행" },
        { "bank_sale_label","공장을 은행에 판매"},
        {"bank_sale_label2", "공장 레벨 {0}을 판매 할 수 있습니다"},
        {"bank_moneyBonus", "자금 진행" },
        {"bank_luck", "운이 좋은 가치"},
        { "bank_sale","판매"},
        { "bank_success","판매 성공"},
        //setting
        { "setting_title","설정"},
        { "setting_hp_close","HP 디스플레이 닫기"},
        {"setting_hp_open","HP 디스플레이 켜기" },
        //level
        { "level","순위"},
        { "upgrade","업그레이드"},
        { "release","출시"},
        { "power","힘"},
        { "speed","속도"},
        { "bonus_power","전원 추가"},
        //give
        {"give_title","보상 패키지"},
        {"give_moneytext","돈을 줘"},
        {"give_diamondtext","일부 다이아몬드를 줘"},
        //login
        { "login_dl_title","로그인 보상"},
        { "login_dl_text","이것은 오늘 귀하의 로그인 보상입니다"},
        {"login_button_text","수신" },
        {"login_lx_title","오프라인 수익"},
        { "login_lx_text","이것은 오프라인 수익입니다"},
    };


    /// <summary>
    /// Runs once, called from the static constructor. All field initializers, including every lang_
    /// table, have already run when this body starts, which is why languageTypeDict below can refer
    /// to filled tables.
    /// </summary>
    private MyI18N() {
        // A choice saved by an earlier change call wins over the device language. Only a first
        // run, or a run where the key was never written, falls through to getDefault.
        if (PlayerPrefs.HasKey("LanguageType")) {
            // The stored int is cast straight to LanguageType using the numbering listed on the
            // enum; for example, 6 becomes Japanese.
            currLanguage = (LanguageType) PlayerPrefs.GetInt("LanguageType");
        } else {
            // getDefault sets currLanguage but writes nothing to PlayerPrefs. Until change is
            // called, the device language is therefore read again on each launch, and a new device
            // language takes effect.
            getDefault();
        }

        // Built only after currLanguage is settled. The order of entries does not matter, because
        // every lookup goes by key.
        languageTypeDict = new Dictionary<LanguageType, Dictionary<string, string>>() {
            { LanguageType.Chinese, lang_cn},
            { LanguageType.German, lang_German},
            { LanguageType.Spanish, lang_Spanish},
            { LanguageType.Portuguese, lang_Portuguese},
            { LanguageType.French, lang_French},
            { LanguageType.Japanese, lang_Japanese},
            { LanguageType.Korean, lang_Korean},
            { LanguageType.English, lang_en},

        };
        // Must come after the map above is built. From here on currLanguageDict and currLanguage
        // agree, until someone writes currLanguage directly.
        currLanguageDict = languageTypeDict[currLanguage];
    }

    /// <summary>
    /// Maps Application.systemLanguage onto LanguageType with early returns. The first matching
    /// check wins, and each path makes exactly one assignment to currLanguage.
    /// </summary>
    private void getDefault() {
        // Plain, Simplified and Traditional Chinese all share the single Chinese table.
        if (Application.systemLanguage== SystemLanguage.Chinese|| Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
            currLanguage = LanguageType.Chinese;
            return;
        }
        if (Application.systemLanguage == SystemLanguage.German) {
            currLanguage = LanguageType.German;
            return;
        }
        if (Application.systemLanguage == SystemLanguage.Spanish) {
            currLanguage = LanguageType.Spanish;
            return;
        }
        if (Application.systemLanguage == SystemLanguage.Portuguese) {
            currLanguage = LanguageType.Portuguese;
            return;
        }
        if (Application.systemLanguage == SystemLanguage.French) {
            currLanguage = LanguageType.French;
            return;
        }
        if (Application.systemLanguage == SystemLanguage.Japanese) {
            currLanguage = LanguageType.Japanese;
            return;
        }
        if (Application.systemLanguage == SystemLanguage.Korean) {
            currLanguage = LanguageType.Korean;
            return;
        }
        // Any other system language, for example SystemLanguage.Italian or SystemLanguage.Unknown,
        // falls back to English.
        currLanguage = LanguageType.English;
    }


    /// <summary>
    /// Returns the raw table text with no formatting, so placeholder text such as {0} comes back
    /// literally.
    /// </summary>
    public string getLang(string key) {
        if (!currLanguageDict.ContainsKey(key)) {
            // Logging only reports the missing key; execution continues on to the indexer below.
            Debug.Log("no key:"+key);
        }

        // If the key is absent, this indexer throws KeyNotFoundException after the log line, so
        // the caller receives an exception rather than a string.
        return currLanguageDict[key];
    }

    /// <summary>
    /// Looks the key up without the ContainsKey check, so a missing key throws KeyNotFoundException
    /// with no log line. string.Format replaces {0} with p1; for example, "bank_sale_label2" in
    /// English with p1 = 20 gives "Factory Level of 20 can be Sold".
    /// </summary>
    public string getLang(string key, object p1) {
        return string.Format(currLanguageDict[key], p1);
    }

    /// <summary>
    /// Same lookup, with p1 and p2 filling {0} and {1}. An argument with no matching placeholder is
    /// ignored, while a placeholder index beyond the supplied arguments makes string.Format throw
    /// FormatException.
    /// </summary>
    public string getLang(string key, object p1, object p2) {
        return string.Format(currLanguageDict[key], p1, p2);
    }

    /// <summary>
    /// Three-argument form: p1 to p3 fill {0} to {2}, with the same lookup and format rules as the
    /// overloads above.
    /// </summary>
    public string getLang(string key, object p1, object p2, object p3) {
        return string.Format(currLanguageDict[key], p1, p2, p3);
    }

    /// <summary>
    /// Four-argument form, where p4 fills {3}. A null argument is formatted by string.Format as an
    /// empty string; a null key makes the dictionary lookup throw ArgumentNullException.
    /// </summary>
    public string getLang(string key, object p1, object p2, object p3, object p4) {
        return string.Format(currLanguageDict[key], p1, p2, p3, p4);
    }

    /// <summary>
    /// Switches the language for every later getLang call on the shared instance. Strings already
    /// fetched stay in the old language until the caller reads them again.
    /// </summary>
    public void change(LanguageType type) {
        currLanguage = type;
        // Indexing with a value that has no entry in languageTypeDict throws here, before anything
        // is saved or the table is swapped. Each of the eight declared enum members has an entry.
        currLanguageDict = languageTypeDict[currLanguage];
        // Saves the enum's number so the next constructor run takes the HasKey branch; for
        // example, change(LanguageType.French) stores 5, which is cast back to French.
        PlayerPrefs.SetInt("LanguageType",(int) currLanguage);
    }
   
}
