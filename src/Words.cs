/// <summary>
/// Holds the game's player-facing Arabic text as public static members, so any code can read a
/// message by name without creating an instance. Static fields such as the stage and gift-code
/// texts can be reassigned at run time. Const members are copied into calling code when it is
/// compiled, so changing one means rebuilding its callers.
/// </summary>
public class Words
{
	public static string coinName = "金币";

	/// <summary>
	/// Each of these three strings matches the entry at the same index of stageDes, but has an
	/// embedded newline that splits the sentence over two lines.
	/// </summary>
	public static string stageDes0 = "تبحر عبر البحار السبعة، وهبطت على أرض الاستوائية،\n حيث هو الكنز الخفي؟";
	public static string stageDes1 = "مرحبا بكم في بلدة العسل،\n مكان الحلو حيث كل جائزة 5 مرات أكثر!!";
	public static string stageDes2 = "مرحبا في كازينو القلعة الكبري لإيرل.";

	/// <summary>
	/// Indexed by stage number 0 to 2; unlike stageDes0 to stageDes2, these entries carry no line
	/// break.
	/// </summary>
	public static string[] stageDes = {
		"تبحر عبر البحار السبعة، وهبطت على أرض الاستوائية، حيث هو الكنز الخفي؟ ",
		"مرحبا بكم في بلدة العسل، مكان الحلو حيث كل جائزة 5 مرات أكثر!!",
		"مرحبا في كازينو القلعة الكبري لإيرل."
	};

	/// <summary>
	/// Only two entries, so only indexes 0 and 1 are valid; entry 0 is empty, so stage 0 shows no
	/// lock text.
	/// </summary>
	public static string[] stageLockInfo = {
		"",
		"فقط 500 نقود وفوق يمكن أن تدخل!"
	};

	/// <summary>
	/// Parallel to stageLockInfo: entry 0 is empty and only index 1 holds an entry requirement.
	/// </summary>
	public static string[] stageCondition = {
		"",
		"تحتاج إلي 50 لنقود علي الأقل للدخول! "		
	};

	public static string AlreadyReward="حصلت الجائزة!";

	public static string contentCopied ="الاستنساخ!";
	public static string activityServClosed="الحدث ليس مستعد بعد!";
	public static string ContentInputNotice="يرجى إدخال أرقام الاستبدال!";
	public static string ContentLenNoEnough="لا يكفي الطول!";
	public static string GiftCodeSuccess ="كسبت بنجاح!";
	/// <summary>
	/// GiftCodeNoExist and GiftCodeOverdue hold identical text, so a player sees the same message
	/// for both outcomes.
	/// </summary>
	public static string GiftCodeNoExist="أرقام الاستبدال غير صالحة!";
	public static string GiftCodeInValid ="انتهت أو غير صالحة أرقام الاستبدال!";
	public static string GiftCodeUsed ="استبدال هبات الهدايا!";
	public static string GiftCodeOverdue ="أرقام الاستبدال غير صالحة!";

	public const string NotEnoughPower = "اكمال المجموعة لكي توليف المهارة! ";
	public const string NotEnoughGem = "نقص الجواهر، انقر لتحصل علي أكثر!";
	public const string NotEnoughCoin = "نقص النقود، انقر لتحصل علي أكثر! ";
	public const string NotEnoughSuit = "تحتاج أن تجميع مختلف من 9 مجموعات لتوليف المجموعة!";


	public const string FinishDailyMission = "قد تنتهي من المهمة اليومية";
	public const string gotostage2 = "حفار العملة، ولديك 500 عملة معدنية اللآن! وممكن تزير بلدة العسل لأكثر الجوائز! ( 5 مرات)"; 
	public const string Gift4FstNoCoinInStage1 = "إنفاد النقود؟ لا تخشي! يأتيك تومو 7 جواهر! ربما لديك فرصة لتحصل علي الجائزة الثمينة!"; 
	public const string Gift4FstNoCoinInStage2 = "نفاد النقود؟ لا تخشي! يأتيك البصل الصغير 300 عملة معدنية!"; 
	public const string AlphaVersinInfo = "شكرا جزيلا! هنا نهاية اللعبة التجريبي. آمل أن تستمتع اللعبة عندما صدر رسميا!"; 
	public const string TeachBossRewardInfo = "جيد جدا! قد قتلت الدب العملاق! حصلت علي 500 عملة معدنية!"; 

	/// <summary>
	/// Three messages, so any index used must stay within 0 to 2.
	/// </summary>
	public static string[] pushMessages = {
		"وو، جيبك مليء القطع النقدية، وافحصه الآن",
		"إن تومو ممل، خليه يحارب الوحوش",
		"اين كنت؟ الوحوش علي العجلات عن طريق طرف!"
	};

	public const string BuySucess="نجخ في الشحن! ";
	public const string Buyfail="فشلت، حاول مرة أخري";
	public const string DaySigned="قد انتهيت التسجيل اليوم!";
	public const string TotalDayUnFinished="فشلت في اكمال المهمة!";
	public const string BuyKeyCnt = "باقية الفرصة لشحن * اليوم";
	public const string maxBuyKeyLimit = "بيعت! تعال غدا!";

	public const string RestoreSuccess = "استعادة بنجاح!";
	public const string RestoreFailed = "استعادة بفشل!";
}
