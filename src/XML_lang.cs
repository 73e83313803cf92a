/*
 * Builds an in-memory Russian and English text table for the game and lets two menu buttons switch
 * between the languages. Start allocates a Lang whose three-dimensional w array is indexed by
 * language, group and item. It fills language 1 through LoadRU and language 2 through LoadENG,
 * then hands the finished table to mtest.L. The button handlers store the chosen language under
 * the PlayerPrefs key "lang", give mtest.ui.lngN the same number and bring back the main menu
 * window. The remaining methods read a text asset from Resources and convert a Lang to and from a
 * UTF-8 XML string.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

public class XML_lang : MonoBehaviour
{
    /// <summary>
    /// Holds the text table once Start has run. In w[language, group, item], 1 is Russian and 2 is
    /// English, and both loaders put a given message under the same group and item, so switching
    /// languages changes only the first index.
    /// </summary>
    public Lang L;
    public GameObject _Player;
    public int lngN;
  

    private UserData myData;

    private Rect _Save;
    private Rect _Load;
    private Rect _SaveMSG;
    private Rect _LoadMSG;

    private bool _ShouldSave;
    private bool _ShouldLoad;
    private bool _SwitchSave;
    private bool _SwitchLoad;

    private string _FileLocation;
    /// <summary>
    /// Name of the TextAsset that LoadXML looks up under a Resources folder. Start sets it to
    /// "eng"; it is null before that.
    /// </summary>
    private string _FileName;
    private string _PlayerName;
    /// <summary>
    /// Caches the text of the last asset LoadXML read, which is the same string it returns.
    /// </summary>
    private string _data;

    private Vector3 VPosition;


    /// <summary>
    /// Reads the asset named by _FileName, so Start must have run first. The as cast gives null
    /// when the asset is missing or is not a TextAsset, and reading .text then throws a
    /// NullReferenceException.
    /// </summary>
    public string LoadXML()
    {
        TextAsset _txml = Resources.Load(_FileName) as TextAsset;
        _data = _txml.text;
        return _data;
    }
   
    /// <summary>
    /// Unity calls Start once before the component's first Update. It sets the resource name,
    /// allocates the table, fills both languages and publishes the result.
    /// </summary>
    void Start()
    {


        _FileLocation = Application.dataPath;
        _FileName = "eng";
        myData = new UserData();

        L = new Lang();
        // Allocates 20 × 50 × 50 = 50,000 slots, all null. Indexes run 0–19, 0–49 and 0–49, so a
        // group or item number of 50 or more throws IndexOutOfRangeException, and any slot not
        // assigned below stays null.
        L.w = new string[20, 50, 50];

       

        // LoadRU writes only first index 1 and LoadENG only first index 2, so swapping these two
        // calls gives the same table.
        LoadRU();
        LoadENG();
        // Assigned only after both loaders have run, so mtest.L receives a table with both
        // languages already filled.
        mtest.L = L;

    }

    /// <summary>
    /// Fills language index 1 by plain assignment, so a second call overwrites the same slots.
    /// Groups 1–9 hold mission texts, 17–18 the help lines, 20 shop items, 21 character names,
    /// 32–38 menu, multiplayer and settings labels, 48 buttons, and 49 shop, league, purchase and
    /// other labels.
    /// </summary>
    private void LoadRU()
    {
       
            // Group 0, item 0 stores this table's language code.
            L.w[1, 0, 0] = "ru";

            #region Messages
            // Each mission group puts its title at item 0 and its text at item 1. Group 1 also
            // carries the success title and text at items 2 and 3, and the death title and text at
            // items 4 and 5.
            L.w[1, 1, 0] = "Твое первое дело!";
            L.w[1, 1, 1] = "Бандит по кличке Отрава со своим братом совсем оборзели! Ты ведь не допустишь это??!...";
            L.w[1, 1, 2] = "Отличная работа!";
            L.w[1, 1, 3] = "Ты разделался с этой проблемой! Твоя решимость и крутой нрав помогут подмять этот город!";
            L.w[1, 1, 4] = "Ты был убит!";
            L.w[1, 1, 5] = "Прими мои сожаления! Ты не смог спасти свою шкуру и был убит. Попробуй сыграть еще раз!";

            L.w[1, 2, 0] = "Полиция оборзела!";
            L.w[1, 2, 1] = "Продажные полицейские просят слишком много денег! Настало время преподать им урок!";
           

            L.w[1, 3, 0] = "Найди пулемет.";
            L.w[1, 3, 1] = "Настало время найти оружие получше! Я слышал, что спецназ вооружили новыми пулметами. ";

            L.w[1, 4, 0] = "Подельники Отравы хотят отомстить!";
            L.w[1, 4, 1] = "Друзья Отравы хотят отомстить тебе.  Думаю, они подкараулят тебя возле дома. Будь осторожен!";

            L.w[1, 5, 0] = "Новый шериф объявил тебе войну!";
            L.w[1, 5, 1] = "Шериф уволил наших подкупленных полицейских и заявил на пресс-конференции, что его главная цель - посадить тебя за решетку!";

            L.w[1, 6, 0] = "Мэр недоволен!";
            L.w[1, 6, 1] = "Мэр недоволен смертью шерифа и хочет обратиться за помощью к правительству! Предлагаю похитить его дочь.";


            L.w[1, 7, 0] = "Прибыл киллер.";
            L.w[1, 7, 1] = "Южная группировка заплатила испанскому киллеру, чтобы убить тебя!";

            L.w[1, 8, 0] = "Босс Южных освободился!";
            L.w[1, 8, 1] = "Желтый хрыч выходит сегодня из тюрьмы. Думаю, он захочет тебе отомстить.";

            // Group 9 holds the two answers of the continue prompt at items 0 and 1, and the
            // question itself at item 2.
            L.w[1, 9, 0] = "Начать заново";
            L.w[1, 9, 1] = "Продолжить задание";
            // The level is read from PlayerPrefs once, when this line runs during Start, and
            // copied into the string. GetInt returns 0 when "level" was never stored, and later
            // level changes do not appear until the table is rebuilt. For a stored level of 3, the
            // sentence contains 3.
            L.w[1, 9, 2] = "Вы добрались до уровня " + PlayerPrefs.GetInt("level") + ", хотите ли Вы продолжить игру?";
            #endregion

            #region Howto
            // The help text is split across group 17, items 0–9, and group 18, items 0–13: 24
            // lines in all.
            L.w[1, 17, 0] = "W, S или кнопки вперед и назад - идти вперед и назад.";
            L.w[1, 17, 1] = "A, D или кнопки влево и вправо - шаг в сторону.";
            L.w[1, 17, 2] = "Мышь за краем экрана или стрелки поворота - поворот.";
            L.w[1, 17, 3] = "Наклон телефона тоже поворачивает героя.";
            L.w[1, 17, 4] = "Мышь за верхним или нижним краем - взгляд вверх и вниз.";
            L.w[1, 17, 5] = "Левая кнопка мыши или кнопка огня - выстрел.";
            L.w[1, 17, 6] = "Когда обойма пуста, оружие перезаряжается из запаса.";
            L.w[1, 17, 7] = "Патроны в обойме и в запасе видны внизу экрана.";
            L.w[1, 17, 8] = "За каждого убитого врага платят деньги.";
            L.w[1, 17, 9] = "За босса платят больше.";
            L.w[1, 18, 0] = "Вооруженные враги стреляют, когда видят тебя.";
            L.w[1, 18, 1] = "Бронежилет из магазина оружия уменьшает урон.";
            L.w[1, 18, 2] = "Кровь на экране показывает, что ты ранен.";
            L.w[1, 18, 3] = "Медики лечат всех, кто рядом, пока у них есть силы.";
            L.w[1, 18, 4] = "Подойди к убитому вооруженному врагу, чтобы забрать патроны.";
            L.w[1, 18, 5] = "Так можно забрать и его оружие.";
            L.w[1, 18, 6] = "Берегись машин: они калечат и убивают.";
            L.w[1, 18, 7] = "В магазине оружия продаются оружие, патроны и броня.";
            L.w[1, 18, 8] = "В магазине есть рейтинг, золото и отключение рекламы.";
            L.w[1, 18, 9] = "Рейтинг открывает новые образы в настройках.";
            L.w[1, 18, 10] = "Убей всех боссов, чтобы пройти уровень.";
            L.w[1, 18, 11] = "Всего восемь уровней, потом все начнется сначала.";
            L.w[1, 18, 12] = "Если ты погиб, деньги и оружие теряются.";
            L.w[1, 18, 13] = "Уровень начнется заново.";
            #endregion

            #region Names
            // Items 0–2 are the three weapons, 3–5 their magazines in the same order, and 6–8
            // three vests. Weapon k therefore pairs with magazine 3 + k; for example, item 1 pairs
            // with item 4, the 30-round magazine. Items 9–12 are short category words.
            L.w[1, 20, 0] = "Пистолет Макарова. Надежный. С полной обоймой.";
            L.w[1, 20, 1] = "Пистолет-пулемет Кедр с полной обоймой.       ";
            L.w[1, 20, 2] = "Модернизированный пистолет-пулемет с обоймой.";
            L.w[1, 20, 3] = "Обойма для пистолета Макарова с 12 патронами.";
            L.w[1, 20, 4] = "Обойма для пистолета-пулемета Кедр с 30 патронами.";
            L.w[1, 20, 5] = "Обойма для модернизированного пистолета-пулемета.";
            L.w[1, 20, 6] = "Легкий бронежилет бывший в употреблении.     ";
            L.w[1, 20, 7] = "Новый бронежилет с защитным шлемом.         ";
            L.w[1, 20, 8] = "Новый бронежилет из нанотрубок с защитным шлемом.";

            L.w[1, 20, 9] = "Оружие";
            L.w[1, 20, 10] = "оружие";
            L.w[1, 20, 11] = "патроны";
            L.w[1, 20, 12] = "бронеж";


            // Items 0–15 name the sixteen selectable characters; items 16 and 17 are the heading
            // and confirm label of the character screen.
            L.w[1, 21, 0] = "Уличный бандит";
            L.w[1, 21, 1] = "Патрульный полицейский";
            L.w[1, 21, 2] = "Безработный бродяга";
            L.w[1, 21, 3] = "Водитель грузовика";
            L.w[1, 21, 4] = "Офисный менеджер";
            L.w[1, 21, 5] = "Молодой панк";
            L.w[1, 21, 6] = "Футбольный болельщик";
            L.w[1, 21, 7] = "Дорожный рабочий";
            L.w[1, 21, 8] = "Мэр города";
            L.w[1, 21, 9] = "Пожарный";
            L.w[1, 21, 10] = "Шериф";
            L.w[1, 21, 11] = "Домохозяйка";
            L.w[1, 21, 12] = "Спецназ";
            L.w[1, 21, 13] = "Девушка с пляжа";
            L.w[1, 21, 14] = "Ночная фея";
            L.w[1, 21, 15] = "Доктор";

            L.w[1, 21, 16] = "Выбери своего персонажа";
            L.w[1, 21, 17] = "Готово";

            //Меню
           
            L.w[1, 32, 0] = "Одиночная игра";
            L.w[1, 32, 1] = "Мультиплеер";
            L.w[1, 32, 2] = "Рейтинг игроков";
            L.w[1, 32, 3] = "Настройки";
            L.w[1, 32, 4] = "Магазин";
            L.w[1, 32, 5] = "Выход";

            // Items 6 and 7 name the two game lengths. Items 8–10 repeat the settings and rating
            // labels and add a back label.
            L.w[1, 32, 6] = "Короткая игра";
            L.w[1, 32, 7] = "Длинная игра";

                
            L.w[1, 32, 8] = "Настройки";
            L.w[1, 32, 9] = "Рейтинг игроков";
            L.w[1, 32, 10] = "Назад";

            // Groups 33–36 follow the multiplayer flow: mode names and authentication at 33,
            // search results and game start at 34, sync, timeout and disconnect messages at 35,
            // and the computer-replacement note at 36. Most messages are a title followed by its
            // text at the next item. The search title at 33,9 continues with its text at 34,0.
            L.w[1, 33, 0] = "Уличная дуэль";
            L.w[1, 33, 1] = "Уличная разборка";
            L.w[1, 33, 2] = "Приглашения";
            L.w[1, 33, 3] = "Выбор игроков";


            L.w[1, 33, 5] = "Аутентификация";
            L.w[1, 33, 6] = "Идет аутентификация. Пожалуйста, подождите...";
            L.w[1, 33, 7] = "Ошибка аутентификации";
            L.w[1, 33, 8] = "К сожалению, нам не удалось произвести аутентификацию. Пожалуйста, проверьте настройки соединения с Интернет и повторите попытку. Проверьте установлено ли у Вас приложение Google Play Games, которое необходимо для игры с другими пользователями.";

            L.w[1, 33, 9] = "Поиск игроков";
            L.w[1, 34, 0] = "Поиск и ожидание подключения других игроков. Пожалуйста, подождите...";
            L.w[1, 34, 1] = "Игроки не найдены";
            L.w[1, 34, 2] = "К сожалению, за прошедшее время не удалось найти подходящих игроков. Вы можете повторить поиск игроков.";

            L.w[1, 34, 3] = "Игроки найдены!";
            L.w[1, 34, 4] = "Игроки найдены. Производится настройка параметров игры. Пожалуйста подождите...";

            L.w[1, 34, 5] = "Ошибка";
            L.w[1, 34, 6] = "При запуске игры не удалось настроить связь с другими игроками. Вы можете повторить попытку...";

            L.w[1, 34, 7] = "Игра запущена";
            L.w[1, 34, 8] = "Производится синхронизация данных с другими игроками...";

            L.w[1, 35, 0] = "Ошибка синхронизации данных";
            L.w[1, 35, 1] = "Не удалось получить необходимые данные от других игроков. Вы можете начать игру заново.";

            L.w[1, 35, 2] = "Время ожидания решений истекло";
            L.w[1, 35, 3] = "Не все пользователи успели принять решения. Их решения будут сформированы автоматически.";

            L.w[1, 35, 4] = "Время ожидания итогов периода истекло";
            L.w[1, 35, 5] = "Не пришли данные по итогам периода.";

            L.w[1, 35, 6] = "Соединение с сервером потеряно";
            L.w[1, 35, 7] = "Потеряно соединение с сервером или игроки покинули игру.                                                                ";

            // With the trailing space on item 8 and the leading space on item 9, item 8, a player
            // name and item 9 join into one readable sentence.
            L.w[1, 35, 8] = "Игрок ";
            L.w[1, 35, 9] = " покинул игру";

            L.w[1, 36, 0] = "Игрока заменит компьютер. Игра будет продолжена.                                                                         ";

            L.w[1, 36, 1] = "Выйти из аккаунта";

            L.w[1, 37, 0] = "Игрок";

            
            // Group 38 items 0–7 label the settings screen, items 8–9 the nickname and character
            // prompts, and items 10–11 the apply and help buttons.
            L.w[1, 38, 0] = "Настройки";
            L.w[1, 38, 1] = "Уровень графики";
            L.w[1, 38, 2] = "Машины";
            L.w[1, 38, 3] = "Деревья";
            L.w[1, 38, 4] = "Окружение";
            L.w[1, 38, 5] = "Эффекты";
            L.w[1, 38, 6] = "Звук";
            L.w[1, 38, 7] = "Ru/En";

            L.w[1, 38, 8] = "Ваш псевдоним: ";
            L.w[1, 38, 9] = "Выберите персонаж";

            L.w[1, 38, 10] = "Применить";
            L.w[1, 38, 11] = "Помощь";


            //Кнопки
            L.w[1, 48, 0] = "Отправить";
            L.w[1, 48, 1] = "Закрыть";
            L.w[1, 48, 8] = "Повторить";

            //TabPodbor
            L.w[1, 49, 0] = "Отмена";
            // Gaps in the numbering, such as items 1, 4 and 5 of group 49, stay null.
            L.w[1, 49, 2] = "Свободные средства";
            L.w[1, 49, 3] = "Решение";
            L.w[1, 49, 6] = "Накопленная прибыль";
            L.w[1, 49, 7] = "Доли рынка";
            L.w[1, 49, 8] = "Рейтинг";
            L.w[1, 49, 9] = "Отправить решение";

            L.w[1, 49, 10] = "Магазин";
            L.w[1, 49, 11] = "Золото";
            L.w[1, 49, 12] = "Рейтинг";

            L.w[1, 49, 13] = "Отключить рекламу";
            L.w[1, 49, 14] = "Отключить рекламу на ";

            // Russian needs two forms for years and three for months, held at items 15–16 and
            // 17–19. The English table fills the same five slots, so an index picked from these
            // ranges is valid in both languages.
            L.w[1, 49, 15] = "год"; L.w[1, 49, 16] = "лет";
            L.w[1, 49, 17] = "месяц"; L.w[1, 49, 18] = "месяца"; L.w[1, 49, 19] = "месяцев";

            L.w[1, 49, 20] = "Бронзовая лига";
            L.w[1, 49, 21] = "Серебряная лига";
            L.w[1, 49, 22] = "Золотая лига";
            L.w[1, 49, 23] = "Платиновая лига";
            L.w[1, 49, 24] = "Алмазная лига";
            L.w[1, 49, 25] = "Высшая лига";

            // Items 26–33 list the ad-free durations from shortest to longest: 1, 3 and 6 months,
            // then 1, 5, 10, 50 and 100 years.
            L.w[1, 49, 26] = "Отключить рекламу на 1 месяц";
            L.w[1, 49, 27] = "Отключить рекламу на 3 месяца";
            L.w[1, 49, 28] = "Отключить рекламу на 6 месяцев";
            L.w[1, 49, 29] = "Отключить рекламу на 1 год";
            L.w[1, 49, 30] = "Отключить рекламу на 5 лет";
            L.w[1, 49, 31] = "Отключить рекламу на 10 лет";
            L.w[1, 49, 32] = "Отключить рекламу на 50 лет";
            L.w[1, 49, 33] = "Отключить рекламу на 100 лет";
            L.w[1, 49, 34] = "Спасибо за покупку!";
            L.w[1, 49, 35] = "Вы купили: ";

            // Items 36–41 are the gold offers and items 42–47 their short names in the same order,
            // so offer 36 + k pairs with name 42 + k. For k = 3, item 39 offers 500 coins for 10$
            // and item 45 reads 500 coins.
            L.w[1, 49, 36] = "Купить 160 золотых монет за 1$";
            L.w[1, 49, 37] = "Купить 250 золотых монет за 3$";
            L.w[1, 49, 38] = "Купить 350 золотых монет  за 5$";
            L.w[1, 49, 39] = "Купить 500 золотых монет  за 10$";
            L.w[1, 49, 40] = "Купить 700 золотых монет за 20$";
            L.w[1, 49, 41] = "Купить 1000 золотых монет за 50$";
            L.w[1, 49, 42] = "160 золотых монет";
            L.w[1, 49, 43] = "250 золотых монет";
            L.w[1, 49, 44] = "350 золотых монет";
            L.w[1, 49, 45] = "500 золотых монет";
            L.w[1, 49, 46] = "700 золотых монет";
            L.w[1, 49, 47] = "1000 золотых монет";






            #endregion


           
    }

    /// <summary>
    /// Fills language index 2 with the same group and item layout as LoadRU, so the same index pair
    /// gives the English text of the same message.
    /// </summary>
    private void LoadENG()
    {
        #region Messages
        L.w[2, 1, 0] = "Your first job!";
        L.w[2, 1, 1] = "A thug nicknamed Bane and his brother got pretty brazen! You are not going to tolerate this, right??!...";
        L.w[2, 1, 2] = "Excellent work!";
        L.w[2, 1, 3] = "You got the problem licked! Your sharp temper and determination will help you bend this city!";
        L.w[2, 1, 4] = "You were killed!";
        L.w[2, 1, 5] = "Accept my regrets! You failed to save your bacon and were killed. Try again!";


        L.w[2, 2, 0] = "Police venture too far!";
        L.w[2, 2, 1] = "Corrupt policemen ask for too much money. It is time to teach them a lesson!";


        L.w[2, 3, 0] = "Find the gun.";
        L.w[2, 3, 1] = "It’s time to get some better weapons! I heard that S.W.A.T. were armed with new shotguns.";

        L.w[2, 4, 0] = "Bane’s cronies want revenge!";
        L.w[2, 4, 1] = "Bane’s friends want to get back at you. I think they will be on the watch for you at the house. Be careful!";

        L.w[2, 5, 0] = "The new Sheriff has declared war on you!";
        L.w[2, 5, 1] = "The Sheriff has dismissed our corrupt police and told at the press conference that his main goal was to put you in jail!";

        L.w[2, 6, 0] = "Mayor is unhappy!";
        L.w[2, 6, 1] = "The Mayor is disgruntled by the Sheriff’s death and will seek help from the government! I suggest you kidnap his daughter.";

        L.w[2, 7, 0] = "Killer has arrived.";
        L.w[2, 7, 1] = "The Southern gang paid the Spanish Hitman to get you killed!";
        L.w[2, 8, 0] = "Boss of the Southern got released!";
        L.w[2, 8, 1] = "The Black bastard is getting out of prison today. I think he would want to punish you.";
        L.w[2, 9, 0] = "Start over";
        L.w[2, 9, 1] = "Continue job";
        // As in the Russian prompt, the level is copied in once when this line runs, and shows 0
        // if "level" was never stored.
        L.w[2, 9, 2] = "You have got a level #" + PlayerPrefs.GetInt("level") + ", do you want to continue the game?";
        #endregion

        #region Howto
        L.w[2, 17, 0] = "W, S or the forward and back buttons - walk forward and back.";
        L.w[2, 17, 1] = "A, D or the left and right buttons - step aside.";
        L.w[2, 17, 2] = "Mouse past the screen edge or the turn arrows - turn.";
        L.w[2, 17, 3] = "Tilting the phone turns you too.";
        L.w[2, 17, 4] = "Mouse past the top or bottom edge - look up and down.";
        L.w[2, 17, 5] = "Left mouse button or the fire button - shoot.";
        L.w[2, 17, 6] = "An empty magazine reloads from your reserve.";
        L.w[2, 17, 7] = "Rounds in the magazine and in reserve show at the bottom.";
        L.w[2, 17, 8] = "Every enemy you kill pays money.";
        L.w[2, 17, 9] = "A boss pays more.";
        L.w[2, 18, 0] = "Armed enemies shoot when they see you.";
        L.w[2, 18, 1] = "Armour from the weapon shop cuts the damage.";
        L.w[2, 18, 2] = "Blood on the screen shows you are hurt.";
        L.w[2, 18, 3] = "Medics heal everyone near them while they have energy.";
        L.w[2, 18, 4] = "Walk onto a dead armed enemy to take his ammo.";
        L.w[2, 18, 5] = "You take his gun that way too.";
        L.w[2, 18, 6] = "Mind the cars: they hurt and kill.";
        L.w[2, 18, 7] = "The weapon shop sells guns, ammo and armour.";
        L.w[2, 18, 8] = "The shop sells rating, gold and no ads.";
        L.w[2, 18, 9] = "Rating opens new skins in the options.";
        L.w[2, 18, 10] = "Kill all the bosses to finish a level.";
        L.w[2, 18, 11] = "There are eight levels, then it all starts again.";
        L.w[2, 18, 12] = "If you die, you lose your money and guns.";
        L.w[2, 18, 13] = "The level starts again.";
        #endregion

        #region Names
        L.w[2, 20, 0] = "Desert Eagle Pistol. Reliable. Mag fully loaded.";
        L.w[2, 20, 1] = "Submachine gun MAC-11 with a mag fully loaded.";
        L.w[2, 20, 2] = "Upgraded submachine gun with a mag.";
        L.w[2, 20, 3] = "Magazine for the Desert Eagle with 12 rounds.";
        L.w[2, 20, 4] = "Magazine for the submachine gun MAC-11 with 30 rounds.";
        L.w[2, 20, 5] = "Magazine for the upgraded submachine gun.";
        L.w[2, 20, 6] = "Lightweight bulletproof vest, used.            ";
        L.w[2, 20, 7] = "New bulletproof vest with a protective helmet. ";
        L.w[2, 20, 8] = "New bulletproof vest made of nanotubes with a protective helmet.";

        L.w[2, 20, 9] = "Weapon";
        L.w[2, 20, 10] = "weapon";
        L.w[2, 20, 11] = "ammo";
        L.w[2, 20, 12] = "armor";


        L.w[2, 21, 0] = "Street thug";
        L.w[2, 21, 1] = "Patrol Officer";
        L.w[2, 21, 2] = "Unemployed bum";
        L.w[2, 21, 3] = "Truck driver";
        L.w[2, 21, 4] = "Office Manager";
        L.w[2, 21, 5] = "Young punk";
        L.w[2, 21, 6] = "Street man";
        L.w[2, 21, 7] = "Road worker";
        L.w[2, 21, 8] = "Mayor";
        L.w[2, 21, 9] = "Fireman";
        L.w[2, 21, 10] = "Sheriff";
        L.w[2, 21, 11] = "Housewife";
        L.w[2, 21, 12] = "S.W.A.T.";
        L.w[2, 21, 13] = "Beach babe";
        L.w[2, 21, 14] = "Night Fairy";
        L.w[2, 21, 15] = "Doctor";

        L.w[2, 21, 16] = "Choose your character";
        L.w[2, 21, 17] = "Apply";

        //Menu

        L.w[2, 32, 0] = "Single player";
        L.w[2, 32, 1] = "Multiplayer";
        L.w[2, 32, 2] = "Rating";
        L.w[2, 32, 3] = "Settings";
        L.w[2, 32, 4] = "Shop";
        L.w[2, 32, 5] = "Exit";

        L.w[2, 32, 6] = "Short game";
        L.w[2, 32, 7] = "Long game";

        L.w[2, 32, 8] = "Settings";
        L.w[2, 32, 9] = "Rating";
        L.w[2, 32, 10] = "Go back";

        L.w[2, 33, 0] = "Street duel";
        L.w[2, 33, 1] = "Street shootout";
        L.w[2, 33, 2] = "Invitations";
        L.w[2, 33, 3] = "Players Choice";

        L.w[2, 33, 5] = "Authentication";
        L.w[2, 33, 6] = "Authentication in progress. Please wait...";
        L.w[2, 33, 7] = "Authentication error";
        L.w[2, 33, 8] = "Unfortunately, we were unable to authenticate. Please check your Internet connection settings and try again. Check whether you have Google Play Games installed, which is required to be able to play with other users.";

        L.w[2, 33, 9] = "Player Search";
        L.w[2, 34, 0] = "Searching and waiting for other players to connect. Please wait...";
        L.w[2, 34, 1] = "No players found";
        L.w[2, 34, 2] = "Unfortunately, no suitable players were found since then. We can try searching again.";

        L.w[2, 34, 3] = "Players found!";
        L.w[2, 34, 4] = "Players found. Configuring game preferences. Please wait ...";

        L.w[2, 34, 5] = "Error";
        L.w[2, 34, 6] = "Failed to establish connection to other players at startup. You can try again...";

        L.w[2, 34, 7] = "Game launched";
        L.w[2, 34, 8] = "Synchronizing data with other players...";

        L.w[2, 35, 0] = "Data synchronization error";
        L.w[2, 35, 1] = "Unable to get the data from the other players. You may start the game again.";

        L.w[2, 35, 2] = "Decision making period has timed out";
        L.w[2, 35, 3] = "Not all users had time to decide. Their decisions will be generated automatically.";

        L.w[2, 35, 4] = "The waiting time for the results of the period has expired";
        L.w[2, 35, 5] = "Failed to receive the end of the period results.";

        L.w[2, 35, 6] = "Server connection lost";
        L.w[2, 35, 7] = "Server connection lost or players left the game.                                                                ";

        L.w[2, 35, 8] = "Player ";
        L.w[2, 35, 9] = " left the game";

        L.w[2, 36, 0] = "The player will be replaced by the computer. The game will continue.                                                                         ";

        L.w[2, 36, 1] = "Logout";

        L.w[2, 37, 0] = "Player";

        L.w[2, 38, 0] = "Settings";
        L.w[2, 38, 1] = "Graphics level";
        L.w[2, 38, 2] = "Cars";
        L.w[2, 38, 3] = "Trees";
        L.w[2, 38, 4] = "Environment";
        L.w[2, 38, 5] = "Effects";
        L.w[2, 38, 6] = "Sound";
        L.w[2, 38, 7] = "Ru/En";

        L.w[2, 38, 8] = "Your nickname: ";
        L.w[2, 38, 9] = "Choose";

        L.w[2, 38, 10] = "Apply";
        L.w[2, 38, 11] = "Help";

        // Items 12 and 13 of group 38 hold the two language names, each written in its own
        // language.
        L.w[2, 38, 12] = "Русский";
        L.w[2, 38, 13] = "English";

        //Buttons
        L.w[2, 48, 0] = "Send";
        L.w[2, 48, 1] = "Close";
        L.w[2, 48, 8] = "Try again";

        //TabPodbor
        L.w[2, 49, 0] = "Cancel";
        L.w[2, 49, 2] = "Available funds";
        L.w[2, 49, 3] = "Decision";
        L.w[2, 49, 6] = "Accumulated profit";
        L.w[2, 49, 7] = "Market share";
        L.w[2, 49, 8] = "Rating";
        L.w[2, 49, 9] = "Send decision";

        L.w[2, 49, 10] = "Shop";
        L.w[2, 49, 11] = "Gold";
        L.w[2, 49, 12] = "Rating";

        L.w[2, 49, 13] = "Disable ads";
        L.w[2, 49, 14] = "Disable ads for ";

        L.w[2, 49, 15] = "year"; L.w[2, 49, 16] = "years";
        // "months" appears at both 18 and 19 to mirror the three Russian month forms, so any index
        // chosen from 17–19 yields valid English.
        L.w[2, 49, 17] = "month"; L.w[2, 49, 18] = "months"; L.w[2, 49, 19] = "months";

        L.w[2, 49, 20] = "Bronze League";
        L.w[2, 49, 21] = "Silver League";
        L.w[2, 49, 22] = "Golden League";
        L.w[2, 49, 23] = "Platinum League";
        L.w[2, 49, 24] = "Diamond League";
        L.w[2, 49, 25] = "Top League";

        L.w[2, 49, 26] = "Disable ads for 1 month";
        L.w[2, 49, 27] = "Disable ads for 3 months";
        L.w[2, 49, 28] = "Disable ads for 6 months";
        L.w[2, 49, 29] = "Disable ads for 1 year";
        L.w[2, 49, 30] = "Disable ads for 5 years";
        L.w[2, 49, 31] = "Disable ads for 10 years";
        L.w[2, 49, 32] = "Disable ads for 50 years";
        L.w[2, 49, 33] = "Disable ads for 100 years";
        L.w[2, 49, 34] = "Thank you for your purchase!";
        L.w[2, 49, 35] = "You bought: ";

        L.w[2, 49, 36] = "Buy 160 gold coins for 1$";
        L.w[2, 49, 37] = "Buy 250 gold coins for 3$";
        L.w[2, 49, 38] = "Buy 350 gold coins for 5$";
        L.w[2, 49, 39] = "Buy 500 gold coins for 10$";
        L.w[2, 49, 40] = "Buy 700 gold coins for 20$";
        L.w[2, 49, 41] = "Buy 1000 gold coins for 50$";
        L.w[2, 49, 42] = "160 gold coins";
        L.w[2, 49, 43] = "250 gold coins";
        L.w[2, 49, 44] = "350 gold coins";
        L.w[2, 49, 45] = "500 gold coins";
        L.w[2, 49, 46] = "700 gold coins";
        L.w[2, 49, 47] = "1000 gold coins";


        #endregion
    }

    //Standard serialisation
    private string UTF8ByteArrayToString(byte[] characters)
    {

        // Decodes the bytes as UTF-8. A default UTF8Encoding replaces invalid byte sequences with
        // U+FFFD instead of throwing.
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return (constructedString);
    }

    private byte[] StringToUTF8ByteArray(string pXmlString)
    {
        // Encodes the string as UTF-8 for DeserializeObject. GetBytes adds no byte-order mark of
        // its own.
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

    // SerializeObject
    private string SerializeObject(object pObject)
    {
        // The serializer is built for Lang whatever object is passed, so pObject must be a Lang or
        // Serialize throws InvalidOperationException. The XML is written through the XmlTextWriter
        // into memoryStream, and the stream's whole content is then decoded to a string.
        string XmlizedString = null;
        MemoryStream memoryStream = new MemoryStream();
        XmlSerializer xs = new XmlSerializer(typeof(Lang));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        // BaseStream is the memoryStream handed to the writer, so this reassignment keeps the same
        // stream. ToArray then returns every byte written, regardless of the current position.
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        return XmlizedString;
    }

    // DeserializeObject
    private object DeserializeObject(string pXmlizedString)
    {
        // Reverses SerializeObject: the string is encoded back to UTF-8 bytes, wrapped in a
        // MemoryStream read from its start, and deserialized as a Lang. The result is returned as
        // object, so callers cast it to Lang. Input that is not XML for a Lang makes Deserialize
        // throw InvalidOperationException.
        XmlSerializer xs = new XmlSerializer(typeof(Lang));
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        return xs.Deserialize(memoryStream);
    }


    /// <summary>
    /// Stores 1, the index LoadRU writes under, in PlayerPrefs under "lang", so the choice persists
    /// between sessions, and gives mtest.ui.lngN the same number. It then calls onWndDisable with
    /// the main value, sets disp to main and activates wndMainMenu, leaving the main menu shown.
    /// </summary>
    public void btnRussian()
    {
        PlayerPrefs.SetInt("lang", 1);
        mtest.ui.lngN = 1;
        mtest.ui.onWndDisable(UI_shooter.dis.main);
        mtest.ui.disp = UI_shooter.dis.main;


        mtest.ui.wndMainMenu.SetActive(true);
    }

    /// <summary>
    /// Performs the same steps as btnRussian, but with 2, the index LoadENG writes under; the
    /// stored number is the only difference between the two handlers.
    /// </summary>
    public void btnEnglish()
    {
        PlayerPrefs.SetInt("lang", 2);
        mtest.ui.lngN = 2;
        mtest.ui.onWndDisable(UI_shooter.dis.main);
        mtest.ui.disp = UI_shooter.dis.main;


        mtest.ui.wndMainMenu.SetActive(true);
    }
}
