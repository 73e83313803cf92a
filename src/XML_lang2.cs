/*
 * Builds the game's interface text table and holds helpers that move text between strings, UTF-8
 * bytes, XML and files. Start creates a Lang and sizes its w array to 20×50×50. It then fills the
 * Russian entries through LoadRU and assigns the finished table to mtest.L, so any reader of
 * mtest.L sees the strings only after this component's Start has run. LoadXML reads a TextAsset
 * named by _FileName from Resources into _data. CreateXML writes that same _data to a file under
 * Application.dataPath, so LoadXML has to run before it. SerializeObject and DeserializeObject
 * convert between a Lang and a UTF-8 XML string.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

public class XML_lang2 : MonoBehaviour {
	/// <summary>
	/// Table built in Start and handed to mtest.L; entries are read by three indexes into L.w.
	/// </summary>
	public	Lang		L;
	public	GameObject	_Player;
	private UserData myData;
	private Rect		_Save;
	private Rect		_Load;
	private Rect		_SaveMSG;
	private Rect		_LoadMSG;
	private bool		_ShouldSave,_ShouldLoad,_SwitchSave,_SwitchLoad;
	/// <summary>
	/// _FileName serves as both the Resources asset name in LoadXML and the output file name in
	/// CreateXML, so changing it moves both.
	/// </summary>
	private string _FileLocation,_FileName,_PlayerName,_data;
	private Vector3 VPosition;
	
	/// <summary>
	/// Returns the text of the TextAsset named by _FileName and keeps a copy in _data for
	/// CreateXML; the asset must sit in a Resources folder under that name without extension.
	/// </summary>
	public string LoadXML(){
		// Resources.Load gives back a plain Object, so the cast to TextAsset is needed before
		// .text can be read.
		TextAsset bindata = (TextAsset) Resources.Load(_FileName);
		_data = bindata.text;
		return _data;
	}
	private void Start()
	{
		_FileLocation = Application.dataPath;
		// With this value, LoadXML looks for an asset called eng in Resources, and CreateXML
		// writes a file of that name with no extension.
		_FileName = "eng";
		myData = new UserData();

		L = new Lang();
		// Every index used in LoadRU must stay below 20, 50 and 50 respectively, or the write
		// throws IndexOutOfRangeException; e.g. [1,49,10] fits, [1,50,0] would not. Slots never
		// assigned stay null.
		L.w = new string[20,50,50];


		// LoadRU writes straight into L.w, so it has to come after the array is allocated above.
		LoadRU();
			mtest.L = L;
	}
	/// <summary>
	/// The first index picks the language (0 holds only "eng" and one greeting, 1 holds Russian),
	/// the second a topic or screen group, the third a position within it. Many entries start or
	/// end with a space, "$", "%" or a suffix, so a pair frames a number: [1,3,0] + 3 + [1,3,1]
	/// gives "Новости 3-го периода".
	/// </summary>
	private void LoadRU(){
		L.w[0,0,0] =  "eng";
		L.w[0,1,0] =  "hello boss";
		L.w[1,0,0] =  "ru";
		L.w[1,1,0] =  "Привет Босс!";
		L.w[1,2,0] =  "Начинается первый отчетный период из семи. Семь других фирм принимают решения и ждут, когда ты примешь свое!";
		L.w[1,3,0] =  "Новости ";
		L.w[1,3,1] =  "-го периода";
		L.w[1,4,0] =  "Завершился ";
		L.w[1,4,1] =  " период";
		L.w[1,5,0] =  " шт.";
		// Here the heading sits at third index 5 while indexes 0–4 hold the sentence pieces, so
		// index order is not reading order.
		L.w[1,6,5] =  "Задайте производственные мощности";
		// Fragments [1,6,0] to [1,6,4] alternate with four numbers: planned units, maximum units,
		// unit cost and total cost; e.g. 800 of 1000 at 12 gives "...произвести 800 единиц
		// продукции из 1000 возможных. Себестоимость составляет 12$. Всего на производство нам
		// потребуется 9600$."
		L.w[1,6,0] =  "Слушай Босс, в этом периоде я предлагаю произвести ";
		L.w[1,6,1] =  " единиц продукции из ";
		L.w[1,6,2] =  " возможных. \nСебестоимость составляет ";
		L.w[1,6,3] =  "$. Всего на производство нам потребуется ";
		L.w[1,6,4] =  "$.";
		L.w[1,7,0] =  "Определите рекламные бюджеты";
		L.w[1,8,0] =  "Инвестиции в расширение производства";
		L.w[1,9,0] =  "Научно исследовательские разработки";
		L.w[1,10,0] =  "Установите цену на продукцию";
		L.w[1,10,1] =  "Учитывая конъюнктуру рынка и нашу себестоимость: ";
		L.w[1,10,2] =  "$, я рекомендую установить цену: ";
		L.w[1,10,3] =  "Прогнозируемая выручка: ";
		L.w[1,10,4] =  "Прогнозируемая чистая прибыль: ";
		L.w[1,10,5] =  "Неверное значение цены! Цена должна быть числом от 5 до 200.";
		L.w[1,10,6] =  "Превышен лимит доступных средств. Не могу произвести расчет! ";
		// [1,10,7] and [1,10,8] frame the period number in the industry report title; the report's
		// labels run on from [1,10,9] into row 11.
		L.w[1,10,7] =  "Отчет по индустрии за ";
		L.w[1,10,8] =  " период.";
		L.w[1,10,9] =  "Всего заказов: ";
		// When a group needs more than ten entries it usually spills into the next row, with the
		// third index restarting at 0; rows 18 and 49 are the exceptions and run on to third
		// indexes 13 and 24.
		L.w[1,11,0] =  "Всего произведено: ";
		L.w[1,11,1] =  "Всего складировано: ";
		L.w[1,11,2] =  "Суммарная мощность: ";
		L.w[1,11,3] =  "Банковская ставка: ";
		L.w[1,11,4] =  "Предел займа: ";
		L.w[1,11,5] =  "Банковская ставка доп.: ";
		L.w[1,11,6] =  "Предел займа доп.: ";
		L.w[1,11,7] =  "Ставка налога: ";
		L.w[1,12,0] =  "Персональный отчет за ";
		L.w[1,12,1] =  " период. Фирма ";
		L.w[1,12,2] =  "Дебет и кредит";
		L.w[1,12,3] =  "Сумма";
		L.w[1,12,4] =  "Финансы";
		L.w[1,12,5] =  "(c доп. займом)";
		L.w[1,12,6] =  "Решение за ";
		L.w[1,12,7] =  " период.";
		L.w[1,12,8] =  "Решение на следующий период";
		L.w[1,13,0] =  "Для работы фирмы в ";
		L.w[1,13,1] =  " периоде нужно задать следующие показатели: ";
		L.w[1,13,2] =  "Производство";
		L.w[1,13,3] =  "Определите производственные мощности. Оптимальное значение находится между 75% и 85% от максимальной нагрузки.";
		L.w[1,13,4] =  "Производственные мощности заданы: ";
		L.w[1,13,5] =  " ед./период";
		L.w[1,13,6] =  "Определите рекламные статьи расходов и бюджеты. Не экономьте на рекламе и ваши дела пойдут в гору.";
		L.w[1,13,7] =  "Бюджет на рекламу определен: ";
		L.w[1,13,8] =  "Инвестиции";
		L.w[1,13,9] =  "Определите инвестиции. Наращивая производственные мощности, можно увеличить количество производимого товара.";
		L.w[1,14,0] =  "Бюджет на инвестиции определен: ";
		L.w[1,14,1] =  "Научные разработки";
		L.w[1,14,2] =  "Определите затраты на научно-исследовательские и опытно-конструкторские разработки (НИОКР). Вложения в НИОКР позволяют улучшать качество производимой продукции.";
		L.w[1,14,3] =  "Бюджет на НИОКР определен: ";
		L.w[1,14,4] =  "Цена";
		L.w[1,14,5] =  "Установите цену товара для ";
		L.w[1,14,6] =  "-го периода. Вы сможете продать больше товара, если установите цену ниже, чем у конкурентов.";
		L.w[1,14,7] =  "Цена на товар определена: ";
		// Row 15 holds title and body pairs for the extra-loan notice, the exceeded-limits notice,
		// bankruptcy and game over; [1,15,1] and [1,15,2] frame the interest rate.
		L.w[1,15,0] =  "Требуется дополнительный займ";
		L.w[1,15,1] =  "Для Вашего решения не хватает свободных денежных средств. Будет использован дополнительный займ под ";
		L.w[1,15,2] =  "% годовых.";
		L.w[1,15,3] =  "Превышены финансовые лимиты";
		L.w[1,15,4] =  "К сожалению, Ваше финансовое планирование превысило все доступные займы. Коммерческий директор самостоятельно оптимизирует расходы.";
		L.w[1,15,5] =  "Ваша фирма - банкрот!";
		L.w[1,15,6] =  "Ваше руководство привело компанию к разорению! Совет директоров не в состоянии предотвратить крах фирмы. Оборудование и продукция будут распроданы банком за долги.";
		L.w[1,15,7] =  "Игра завершена!";
		// The win sentence runs on through [1,15,9] and [1,16,0], framing the rating index and
		// then the accumulated profit.
		L.w[1,15,8] =  "Ура! Вы победили! Под Вашим руководством фирма стала лидером индустрии! Рейтинговый индекс вашей фирмы ";
		L.w[1,15,9] =  " пунктов. ";
		L.w[1,16,0] =  " Накопленная прибыль по итогам игры составила ";
		// The non-winning text frames the place between [1,16,1] and [1,16,2] and the index before
		// [1,16,3]; [1,16,5] is the last-place variant, followed by its own profit lead-in at
		// [1,16,6].
		L.w[1,16,1] =  "К сожалению, вам не удалось достичь лидерства среди конкурентов. Ваша фирма на ";
		L.w[1,16,2] =  "-м месте с индексом ";
		L.w[1,16,3] =  " пунктов. ";
		L.w[1,16,4] =  " Но все же, предприятию удалось заработать накопленную прибыль в размере ";
		L.w[1,16,5] =  "Хуже быть не могло... Ваша фирма оказалась на последнем месте с индексом ";
		L.w[1,16,6] =  " Но все же, предприятию удалось заработать накопленную прибыль в размере ";
		// Rows 17 and 18 hold the rules and report glossary, one full paragraph per slot with no
		// value to insert.
		L.w[1,17,0] =  "Короткая игра длится  несколько периодов: от 7 до 11. В конце каждого периода определяется количество продукции, которое Вы смогли продать и прибыль Вашего бизнеса.";
		L.w[1,17,1] =  "Кроме тебя на рынке есть еще 7 фирм-конкурентов. Побеждает тот, чье предприятие окажется самым успешным.";
		L.w[1,17,2] =  "Каждый период от тебя требуется принимать решения, которые необходимы для работы фирмы.";
		L.w[1,17,3] =  "Одно из таких решений - определение цены на твою продукцию. От того, какую ты установишь цену, зависят объемы твоих продаж.";
		L.w[1,17,4] =  "Решения о вложениях в маркетинг и НИОКР (научно-исследовательские разработки) также влияют на продажи.";
		L.w[1,17,5] =  "Тебе нужно определить размер инвестиций в расширение производственных мощностей. Часть этой суммы идет на ремонт и обслуживание существующего оборудования (амортизацию) твоей фабрики.";
		L.w[1,17,6] =  "Рейтинговый индекс фирмы (RIF) зависит от накопленной прибыли, также на него оказывают влияние вложение в маркетинг, НИОКР, доля фирмы на рынке и другие показатели.";
		L.w[1,17,7] =  "Планируй прибыль фирмы исходя из экономической ситуации. Стратегией может быть наращивание производства при минимальных ценах или качественный дорогой товар!";
		L.w[1,17,8] =  "Для того, чтобы принять правильное решение, Вам необходимо как можно точнее предположить действия Ваших конкурентов.";
		L.w[1,17,9] =  "Выручка - это количество проданной продукции в отчетном периоде, умноженное на ее цену.";
		L.w[1,18,0] =  "Стоимость производства проданной продукции (СППТ) вычисляется как общая стоимость сырья и рабочей силы, использованных при производстве проданной продукции.";
		L.w[1,18,1] =  "СППТ рассчитывается как произведение усредненной себестоимости производства последнего периода и продукции, лежащей на складе, на количество проданной продукции.";
		L.w[1,18,2] =  "Валовый доход - это разность выручки и СППТ. Маркетинг - это расходы на рекламу фирмы в отчетном периоде.";
		L.w[1,18,3] =  "Амортизация - отчисления на обслуживание и ремонт оборудования на фабрике. Его значение равняется 5% от полной мощности фабрики в отчетном периоде.";
		L.w[1,18,4] =  "Штраф за увольнения. При сокращении производства фирма вынуждена увольнять часть рабочих. В таких случаях фирма обязана выплатить штраф $10 (выходное пособие) за каждого уволенного рабочего.";
		L.w[1,18,5] =  "Стоимость хранения. Хранение непроданного товара оплачивается из расчета $1 за единицу продукции, пролежавшую на складе в течении отчетного периода.";
		L.w[1,18,6] =  "Банковский процент - это плата за предоставленный банком кредит. Чистая прибыль. Разность прибыли до налога и налога на прибыль.";
		L.w[1,18,7] =  "Прибыль до налога вычисляется разность валового дохода и расходов на маркетинг, НИОКР, амортизацию, хранение продукции, выплату штрафа за увольнение, банковский процент.";
		L.w[1,18,8] =  "Накопленная прибыль - нераспределенная прибыль, накопленная фирмой за все прошедшие периоды.";
		L.w[1,18,9] =  "Налог на прибыль - произведение прибыли до налога на ставку налога на прибыль. Чистая прибыль - разность прибыли до налога и суммы, заплаченного налога фирмой в отчетном периоде.";
		L.w[1,18,10] =  "Наличные средства - это деньги, находящиеся на оперативном счету фирмы или в кассе в виде наличности. ";
		L.w[1,18,11] =  "Основной займ - банковский займ на конец отчетного периода. Займ берется фирмой автоматически, если производство новой продукции, расходы на маркетинг, дополнительные инвестиции и НИОКР не могут быть оплачены за счет наличных средств.";
		L.w[1,18,12] =  "Дополнительный займ - максимальная сумма, которую фирма могла занять сверх предела основного займа в отчетном периоде.";
		L.w[1,18,13] =  "Доля рынка - отношение  количества продукции, проданной фирмой в отчетном периоде, к суммарному числу продаж по индустрии.";
		// Rows 19 to 27 hold short labels. The same wording often appears at several slots, such
		// as "Банковская ставка: " at [1,11,3], [1,19,5], [1,19,8], [1,20,2] and [1,20,6], so
		// editing one slot leaves the others unchanged.
		L.w[1,19,0] =  "Цех";
		L.w[1,19,1] =  "Склад";
		L.w[1,19,2] =  "Производство";
		L.w[1,19,3] =  "Инвестиции";
		L.w[1,19,4] =  "Научно-исследовательские разработки";
		L.w[1,19,5] =  "Банковская ставка: ";
		L.w[1,19,6] =  "Предел займа: ";
		L.w[1,19,7] =  "Реклама";
		L.w[1,19,8] =  "Банковская ставка: ";
		L.w[1,19,9] =  "Предел займа: ";
		L.w[1,20,0] =  "Доля рынка: ";
		L.w[1,20,1] =  "Цена";
		L.w[1,20,2] =  "Банковская ставка: ";
		L.w[1,20,3] =  "Ставка налога: ";
		L.w[1,20,4] =  "Банк";
		L.w[1,20,5] =  "Предел займа: ";
		L.w[1,20,6] =  "Банковская ставка: ";
		L.w[1,20,7] =  "Накопленная прибыль: ";
		L.w[1,20,8] =  "Чистая прибыль: ";
		L.w[1,20,9] =  "Рейтинговый индекс: ";
		L.w[1,21,0] =  "Доля рынка: ";
		L.w[1,21,1] =  "Индустрия";
		L.w[1,21,2] =  "Всего заказов: ";
		// The newline ends the line after the units suffix, so whatever follows this entry starts
		// on a new line.
		L.w[1,21,3] =  " шт.\n";
		L.w[1,21,4] =  "Всего произведено: ";
		L.w[1,21,5] =  "Всего складировано: ";
		L.w[1,21,6] =  "Суммарная мощность: ";
		L.w[1,21,7] =  "Ставка налога: ";
		L.w[1,21,8] =  " место)";
		L.w[1,22,0] =  "Фирма";
		L.w[1,22,1] =  "Цена";
		L.w[1,22,2] =  "Выручка";
		L.w[1,22,3] =  "Чистая прибыль";
		L.w[1,22,4] =  "Накопленная прибыль";
		L.w[1,22,5] =  "Доля рынка";
		L.w[1,22,6] =  "РИФ";
		L.w[1,22,7] =  "Заказы";
		L.w[1,22,8] =  "На складе";
		L.w[1,22,9] =  "Средства";
		L.w[1,23,0] =  "Производство";
		L.w[1,23,1] =  "Стоимость производства";
		L.w[1,23,2] =  "Амортизация";
		L.w[1,23,3] =  "Остаток";
		L.w[1,23,4] =  "Выручка";
		L.w[1,23,5] =  "Стоимость производства ПП";
		L.w[1,23,6] =  "Валовый доход";
		L.w[1,23,7] =  "Маркетинг";
		L.w[1,23,8] =  "Улучшение качества";
		L.w[1,23,9] =  "Амортизация";
		L.w[1,24,0] =  "Штраф за увольнения";
		L.w[1,24,1] =  "Стоимость хранения";
		L.w[1,24,2] =  "Банковский процент";
		L.w[1,24,3] =  "Прибыль до налога";
		L.w[1,24,4] =  "Налог";
		L.w[1,24,5] =  "Чистая прибыль";
		L.w[1,24,6] =  "Получено заказов";
		L.w[1,24,7] =  "На складе";
		L.w[1,24,8] =  "Наличные средства";
		L.w[1,24,9] =  "Займы прошлого периода";
		L.w[1,25,0] =  "Предел банковского займа";
		L.w[1,25,1] =  "Дополнительные займы прошлого периода";
		L.w[1,25,2] =  "Предел дополнительного банковского займа";
		L.w[1,25,3] =  "Свободные средства на начало периода";
		L.w[1,25,4] =  "Остаток свободных средств";
		L.w[1,25,5] =  "Расходы текущего периода";
		L.w[1,25,6] =  "Сумма";
		L.w[1,25,7] =  "Сумма";
		L.w[1,25,8] =  "Производство";
		L.w[1,25,9] =  "Маркетинг";
		L.w[1,26,0] =  "НИОКР";
		L.w[1,26,1] =  "Инвестиции";
		L.w[1,26,2] =  "Полная мощность";
		L.w[1,26,3] =  "Дополнительные вложения";
		L.w[1,26,4] =  "Мощность следущего периода";
		L.w[1,26,5] =  "Использование мощности";
		L.w[1,26,6] =  "Себестоимость";
		L.w[1,26,7] =  "Занято в производстве";
		L.w[1,26,8] =  "Цена";
		L.w[1,26,9] =  "Производство";
		L.w[1,27,0] =  "Инвестиции";
		L.w[1,27,1] =  "Маркетинг";
		L.w[1,27,2] =  "НИОКР";
		L.w[1,27,3] =  " чел.";
		// Row 28 indexes 0–2 describe the economic forecast and 3–5 what buyers value; each ends
		// with a space so two of them can be joined into one news line.
		L.w[1,28,0] =  "В этом периоде аналитики ожидают экономический спад. ";
		L.w[1,28,1] =  "Аналитики воздерживаются от прогнозов на ближайший период. ";
		L.w[1,28,2] =  "По прогнозам аналитиков на этот период возможен рост. ";
		L.w[1,28,3] =  "Покупатели стали отдавать предпочтение известным фирмам. ";
		L.w[1,28,4] =  "Покупателю важно качество и функциональность продукции. ";
		L.w[1,28,5] =  "Покупателей интересует прежде всего цена товара. ";
		// The bank sentence spans [1,28,6], [1,28,7], [1,28,8], [1,28,9] and [1,30,0] around the
		// loan amount, rate, extra-loan limit, extra rate and tax rate; e.g. 5000 and 10 give
		// "Банки дают кредит в размере 5000$ под 10% годовых...". Row 29 is not filled.
		L.w[1,28,6] =  "Банки дают кредит в размере ";
		L.w[1,28,7] =  "$ под ";
		L.w[1,28,8] =  "% годовых. Предел дополнительного займа составляет ";
		L.w[1,28,9] =  "$ под ";
		L.w[1,30,0] =  "% годовых. Ставка налога на прибыль равна ";
		// [1,30,1] is the all-sold line; otherwise the unsold quantity goes between [1,30,2] and
		// [1,30,3].
		L.w[1,30,1] =  " Поздравляем! Вам удалось продать всю продукцию. ";
		L.w[1,30,2] =  " К сожалению, конкуренция оказалась высока и Ваша продукция в количестве ";
		L.w[1,30,3] =  " шт. осталась не проданной. ";
		// The three ranking variants are first place, n-th place (framed by [1,30,6] and [1,30,7])
		// and last place, each followed by its own " пунктов. " entry.
		L.w[1,30,4] =  "Великолепно! В рейтинге фирм Вы на 1-м месте c индексом ";
		L.w[1,30,5] =  " пунктов. ";
		L.w[1,30,6] =  "По итогам периода Ваша фирма на ";
		L.w[1,30,7] =  "-м месте с индексом ";
		L.w[1,30,8] =  " пунктов. ";
		L.w[1,30,9] = "Вынужден сообщить, что по итогам периода Ваша фирма оказалась на последнем месте с индексом "; 
		L.w[1,31,0] =  " пунктов. ";
		// The profit and loss lines each frame the amount and end with the same "reports ready"
		// text.
		L.w[1,31,1] =  " Чистая прибыль по итогам периода составила ";
		L.w[1,31,2] =  "$. Готовы отчеты по индустрии и бухгалтерии.";
		L.w[1,31,3] =  " Убыток по итогам периода составил ";
		L.w[1,31,4] =  "$. Готовы отчеты по индустрии и бухгалтерии.";
		// Rows 32 and 33 start with the main and multiplayer menu labels.
		L.w[1,32,0] =  "Одиночная игра";
		L.w[1,32,1] =  "Как играть?";
		L.w[1,32,2] =  "Мультиплеер";
		L.w[1,32,3] =  "Войти";
		L.w[1,32,4] =  "Настройки";
		L.w[1,32,5] =  "Выход";
		L.w[1,32,6] =  "Короткая игра";
		L.w[1,32,7] =  "Длинная игра";
		L.w[1,32,8] =  "Назад";
		L.w[1,32,9] =  string.Empty;
		L.w[1,33,0] =  "Вдвоем против компьютеров";
		L.w[1,33,1] =  "Восемь игроков";
		L.w[1,33,2] =  "Приглашения";
		L.w[1,33,3] =  "Выбор игроков";
		L.w[1,33,4] =  "Назад";
		// From here to row 36, title and body pairs cover the authentication, player search, game
		// start, sync, timeout and disconnect states.
		L.w[1,33,5] =  "Аутентификация";
		L.w[1,33,6] =  "Идет аутентификация. Пожалуйста, подождите...";
		L.w[1,33,7] =  "Ошибка аутентификации";
		L.w[1,33,8] =  "К сожалению, нам не удалось произвести аутентификацию. Пожалуйста, проверьте настройки соединения с Интеренет и повторите попытку.";
		L.w[1,33,9] =  "Поиск игроков";
		L.w[1,34,0] =  "Поиск и ожидание подключения других игроков. Пожалуйста, подождите...";
		L.w[1,34,1] =  "Игроки не найдены";
		L.w[1,34,2] =  "К сожалению, за прошедшее время не удалось найти подходящих игроков. Вы можете повторить поиск игроков.";
		L.w[1,34,3] =  "Игроки найдены!";
		L.w[1,34,4] =  "Игроки найдены. Производится настройка параметров игры. Пожалуйста подождите...";
		L.w[1,34,5] =  "Ошибка";
		L.w[1,34,6] =  "При запуске игры не удалось настроить связь с другими игроками. Вы можете повторить попытку...";
		L.w[1,34,7] =  "Игра запущена";
		L.w[1,34,8] =  "Производится синхронизация данных с другими игроками...";
		L.w[1,35,0] =  "Ошибка синхронизации данных";
		L.w[1,35,1] =  "Вы можете попробовать повторить синхронизацию данных...";
		L.w[1,35,2] =  "Время ожидания решений истекло";
		L.w[1,35,3] =  "Не все пользователи успели принять решения. Их решения будут сформированы автоматически.                               ";
		L.w[1,35,4] =  "Время ожидания итогов периода истекло";
		L.w[1,35,5] =  "Не пришли данные по итогам периода.";
		L.w[1,35,6] =  "Соединение с сервером потеряно";
		L.w[1,35,7] =  "Потеряно соединение с сервером или игроки покинули игру.                                                                ";
		// [1,35,8] and [1,35,9] frame the name of the player who left.
		L.w[1,35,8] =  "Игрок ";
		L.w[1,35,9] =  " покинул игру";
		L.w[1,36,0] =  "Игрока заменит компьютер. Игра будет продолжена.                                                                         ";
		L.w[1,36,1] =  "Выйти";
		// Rows 37 to 47 are not filled and stay null; rows 48 and 49 hold button, chart and
		// settings labels.
		L.w[1,48,0] =  "Отправить";
		L.w[1,48,1] =  "Закрыть";
		L.w[1,48,2] =  "Накопленная прибыль";
		L.w[1,48,3] =  "Цена";
		L.w[1,48,4] =  "Производство";
		L.w[1,48,5] =  "Инвестиции";
		L.w[1,48,6] =  "Маркетинг";
		L.w[1,48,7] =  "НИОКР";
		L.w[1,48,8] =  "Повторить";
		L.w[1,49,0] =  "Отмена";
		L.w[1,49,1] =  "Чистая прибыль";
		L.w[1,49,2] =  "Свободные средства";
		L.w[1,49,3] =  "Решение";
		L.w[1,49,4] =  "Выручка";
		L.w[1,49,5] =  "Цена";
		L.w[1,49,6] =  "Накоп. прибыль";
		L.w[1,49,7] =  "Доли рынка";
		L.w[1,49,8] =  "Рейтинг";
		L.w[1,49,9] =  "Отправить решение";
		L.w[1,49,10] =  "Выберите язык";
		L.w[1,49,11] =  "Уровень графики";
		L.w[1,49,12] =  "Музыка";
		L.w[1,49,13] =  "Вкл.";
		L.w[1,49,14] =  "Выкл.";
		L.w[1,49,15] =  "Название вашей фирмы";
		L.w[1,49,16] =  "Время хода в мультиплеере";
		L.w[1,49,17] =  "Делая покупки в магазине, Вы также инвестируете в развитие игры.";
		L.w[1,49,18] =  "Отключить рекламу на ";
		L.w[1,49,19] =  "месяц";
		L.w[1,49,20] =  "месяца";
		L.w[1,49,21] =  "месяцев";
		L.w[1,49,22] =  "год";
		L.w[1,49,23] =  "лет";
		L.w[1,49,24] =  "Ваша фирма";
		}
	/// <summary>
	/// A default UTF8Encoding replaces invalid byte sequences with U+FFFD instead of throwing, so
	/// any byte array yields a string.
	/// </summary>
	string UTF8ByteArrayToString(byte[] characters) {
		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return (constructedString);
	}
	
	/// <summary>
	/// Inverse of UTF8ByteArrayToString; DeserializeObject uses it to turn XML text back into bytes
	/// for the serializer.
	/// </summary>
	byte[] StringToUTF8ByteArray(string pXmlString) {
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
} 

	/// <summary>
	/// The serializer is always built for Lang, whatever type pObject has. The XML is written
	/// through a UTF-8 writer into memory, and the whole buffer is then decoded back to a string.
	/// </summary>
	private string SerializeObject(object pObject) {
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = new XmlSerializer(typeof(Lang));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		// BaseStream hands back the same MemoryStream passed to the writer, so this reassignment
		// keeps the same buffer.
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		// ToArray copies every byte written, independent of the stream's current position.
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}

	/// <summary>
	/// Rebuilds a Lang from XML text by re-encoding it to UTF-8 and reading from position 0. The
	/// caller gets an object and must cast it to Lang.
	/// </summary>
	private object DeserializeObject(string pXmlizedString) {
		XmlSerializer xs = new XmlSerializer(typeof(Lang));
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		return xs.Deserialize(memoryStream);
	}

	/// <summary>
	/// Writes _data to Application.dataPath joined to _FileName with a backslash. Any existing file
	/// is deleted first, so the result holds only the new text.
	/// </summary>
	private void CreateXML()
	{
		StreamWriter writer;
		FileInfo t = new FileInfo(_FileLocation+"\\"+_FileName);
		if(!t.Exists)
			writer = t.CreateText();
		else
		{
			t.Delete();
			writer = t.CreateText();
		}
		// If LoadXML has not run, _data is null, and StreamWriter.Write writes nothing for a null
		// string, leaving an empty file.
		writer.Write(_data);
		// Close flushes the buffered text and releases the file handle; without it the text may
		// never reach disk.
		writer.Close();
		Debug.Log("File written.");
	}
}
