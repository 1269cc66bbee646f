/*
 * Declares plain data records, one class per kind of row, that hold levels, prices, rewards, texts
 * and similar values as Unity-serialized fields. Every class follows the same pattern: a private
 * field marked SerializeField holds the value Unity saves and loads, and a public property marked
 * ExposeProperty reads and writes that same field with no checks or conversion. Because each class
 * is Serializable, Unity can store instances inside other serialized objects or lists, and saved
 * data is matched to the private field names, not to the property names. No class shares state
 * with or depends on another, and no call order is required.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds one level range and an interval value. The setters accept any int, so nothing here keeps
/// Minlevel at or below Maxlevel or keeps the interval positive, and a new instance starts with all
/// three at zero.
/// </summary>
[Serializable]
public class AdIntervalData{
	/// <summary>
	/// Unity stores this value under the field name minlevel, so renaming the field, not the
	/// property, loses values already saved in assets unless the old name is mapped.
	/// </summary>
	[SerializeField] private int minlevel;
	[ExposeProperty]
	public int Minlevel{
		get{ return minlevel; }
		set{minlevel=value;}
	}
	[SerializeField] private int maxlevel;
	[ExposeProperty]
	public int Maxlevel{
		get{ return maxlevel; }
		set{maxlevel=value;}
	}
	[SerializeField] private int adinterval;
	[ExposeProperty]
	public int Adinterval{
		get{ return adinterval; }
		set{adinterval=value;}
	}
	
}
/// <summary>
/// Holds one numbered entry with a text and three separate reward amounts. Each amount is an
/// independent int, so an entry that grants only coins leaves its gem and XP amounts at their
/// stored values, which are zero by default.
/// </summary>
[Serializable]
public class AchievementsExcelData{
	[SerializeField] private int no;
	[ExposeProperty]
	public int No{
		get{ return no; }
		set{no=value;}
	}
	[SerializeField] private string info;
	[ExposeProperty]
	public string Info{
		get{ return info; }
		set{info=value;}
	}
	/// <summary>
	/// Amounts is separate from the three reward fields below, and nothing in this class links it
	/// to them.
	/// </summary>
	[SerializeField] private int amounts;
	[ExposeProperty]
	public int Amounts{
		get{ return amounts; }
		set{amounts=value;}
	}
	[SerializeField] private int coinamount;
	[ExposeProperty]
	public int Coinamount{
		get{ return coinamount; }
		set{coinamount=value;}
	}
	[SerializeField] private int gemamount;
	[ExposeProperty]
	public int Gemamount{
		get{ return gemamount; }
		set{gemamount=value;}
	}
	[SerializeField] private int xpamount;
	[ExposeProperty]
	public int Xpamount{
		get{ return xpamount; }
		set{xpamount=value;}
	}
	
}
/// <summary>
/// Stores the category name and the category number in separate fields, so the two can disagree;
/// nothing here derives one from the other.
/// </summary>
[Serializable]
public class AgencyData{
	[SerializeField] private int no;
	[ExposeProperty]
	public int No{
		get{ return no; }
		set{no=value;}
	}
	[SerializeField] private string categoryname;
	[ExposeProperty]
	public string Categoryname{
		get{ return categoryname; }
		set{categoryname=value;}
	}
	/// <summary>
	/// The field is spelled catagorynumber. Unity matches saved data by field name, so correcting
	/// the spelling would lose stored values.
	/// </summary>
	[SerializeField] private int catagorynumber;
	[ExposeProperty]
	public int Catagorynumber{
		get{ return catagorynumber; }
		set{catagorynumber=value;}
	}
	[SerializeField] private int shelf;
	[ExposeProperty]
	public int Shelf{
		get{ return shelf; }
		set{shelf=value;}
	}
	[SerializeField] private int studioview;
	[ExposeProperty]
	public int Studioview{
		get{ return studioview; }
		set{studioview=value;}
	}
	[SerializeField] private int episodes;
	[ExposeProperty]
	public int Episodes{
		get{ return episodes; }
		set{episodes=value;}
	}
	[SerializeField] private int length;
	[ExposeProperty]
	public int Length{
		get{ return length; }
		set{length=value;}
	}
	[SerializeField] private int price;
	[ExposeProperty]
	public int Price{
		get{ return price; }
		set{price=value;}
	}
	/// <summary>
	/// Star is the only float in this class, so a value such as 3.5 keeps its fraction here while
	/// every other field holds whole numbers.
	/// </summary>
	[SerializeField] private float star;
	[ExposeProperty]
	public float Star{
		get{ return star; }
		set{star=value;}
	}
	
}
/// <summary>
/// A price is stored as two fields, an int amount and a string currency label, so a reader must
/// check both to know what a price of, say, 200 costs. Actioninteger is an extra int that the three
/// sibling sheet classes below do not have.
/// </summary>
[Serializable]
public class AnimationActionsSheetData{
	[SerializeField] private int no;
	[ExposeProperty]
	public int No{
		get{ return no; }
		set{no=value;}
	}
	[SerializeField] private int requiredlevel;
	[ExposeProperty]
	public int Requiredlevel{
		get{ return requiredlevel; }
		set{requiredlevel=value;}
	}
	[SerializeField] private string category;
	[ExposeProperty]
	public string Category{
		get{ return category; }
		set{category=value;}
	}
	[SerializeField] private int price;
	[ExposeProperty]
	public int Price{
		get{ return price; }
		set{price=value;}
	}
	[SerializeField] private string pricecurrency;
	[ExposeProperty]
	public string Pricecurrency{
		get{ return pricecurrency; }
		set{pricecurrency=value;}
	}
	[SerializeField] private int actioninteger;
	[ExposeProperty]
	public int Actioninteger{
		get{ return actioninteger; }
		set{actioninteger=value;}
	}
	[SerializeField] private string elementname;
	[ExposeProperty]
	public string Elementname{
		get{ return elementname; }
		set{elementname=value;}
	}
	[SerializeField] private string rarity;
	[ExposeProperty]
	public string Rarity{
		get{ return rarity; }
		set{rarity=value;}
	}
	
}
/// <summary>
/// Has the same fields as AnimationActionsSheetData except Actioninteger. The classes share no base
/// type, so code that handles all four sheets must treat each type separately or map their
/// properties by hand.
/// </summary>
[Serializable]
public class AnimationBackgroundsSheetData{
	[SerializeField] private int no;
	[ExposeProperty]
	public int No{
		get{ return no; }
		set{no=value;}
	}
	[SerializeField] private int requiredlevel;
	[ExposeProperty]
	public int Requiredlevel{
		get{ return requiredlevel; }
		set{requiredlevel=value;}
	}
	[SerializeField] private string category;
	[ExposeProperty]
	public string Category{
		get{ return category; }
		set{category=value;}
	}
	[SerializeField] private int price;
	[ExposeProperty]
	public int Price{
		get{ return price; }
		set{price=value;}
	}
	[SerializeField] private string pricecurrency;
	[ExposeProperty]
	public string Pricecurrency{
		get{ return pricecurrency; }
		set{pricecurrency=value;}
	}
	[SerializeField] private string elementname;
	[ExposeProperty]
	public string Elementname{
		get{ return elementname; }
		set{elementname=value;}
	}
	[SerializeField] private string rarity;
	[ExposeProperty]
	public string Rarity{
		get{ return rarity; }
		set{rarity=value;}
	}
	
}
/// <summary>
/// Has exactly the same fields as AnimationBackgroundsSheetData but is a distinct type, so an
/// instance of one cannot be assigned to a variable of the other.
/// </summary>
[Serializable]
public class AnimationStarsSheetData{
	[SerializeField] private int no;
	[ExposeProperty]
	public int No{
		get{ return no; }
		set{no=value;}
	}
	[SerializeField] private int requiredlevel;
	[ExposeProperty]
	public int Requiredlevel{
		get{ return requiredlevel; }
		set{requiredlevel=value;}
	}
	[SerializeField] private string category;
	[ExposeProperty]
	public string Category{
		get{ return category; }
		set{category=value;}
	}
	[SerializeField] private int price;
	[ExposeProperty]
	public int Price{
		get{ return price; }
		set{price=value;}
	}
	[SerializeField] private string pricecurrency;
	[ExposeProperty]
	public string Pricecurrency{
		get{ return pricecurrency; }
		set{pricecurrency=value;}
	}
	[SerializeField] private string elementname;
	[ExposeProperty]
	public string Elementname{
		get{ return elementname; }
		set{elementname=value;}
	}
	[SerializeField] private string rarity;
	[ExposeProperty]
	public string Rarity{
		get{ return rarity; }
		set{rarity=value;}
	}
	
}
/// <summary>
/// Also has the same fields as the backgrounds and stars sheets. To keep these shapes alike, a
/// change to one must be repeated by hand in the others.
/// </summary>
[Serializable]
public class AnimationToolsSheetData{
	[SerializeField] private int no;
	[ExposeProperty]
	public int No{
		get{ return no; }
		set{no=value;}
	}
	[SerializeField] private int requiredlevel;
	[ExposeProperty]
	public int Requiredlevel{
		get{ return requiredlevel; }
		set{requiredlevel=value;}
	}
	[SerializeField] private string category;
	[ExposeProperty]
	public string Category{
		get{ return category; }
		set{category=value;}
	}
	[SerializeField] private int price;
	[ExposeProperty]
	public int Price{
		get{ return price; }
		set{price=value;}
	}
	[SerializeField] private string pricecurrency;
	[ExposeProperty]
	public string Pricecurrency{
		get{ return pricecurrency; }
		set{pricecurrency=value;}
	}
	[SerializeField] private string elementname;
	[ExposeProperty]
	public string Elementname{
		get{ return elementname; }
		set{elementname=value;}
	}
	[SerializeField] private string rarity;
	[ExposeProperty]
	public string Rarity{
		get{ return rarity; }
		set{rarity=value;}
	}
	
}
[Serializable]
public class AssignmentsData{
	[SerializeField] private int no;
	/// <summary>
	/// The property is named NO in upper case while the backing field is no, so callers use NO and
	/// saved data is keyed by no.
	/// </summary>
	[ExposeProperty]
	public int NO{
		get{ return no; }
		set{no=value;}
	}
	[SerializeField] private int forlevel;
	[ExposeProperty]
	public int Forlevel{
		get{ return forlevel; }
		set{forlevel=value;}
	}
	/// <summary>
	/// Chance is a plain int, and nothing here keeps it within a range such as 0 to 100.
	/// </summary>
	[SerializeField] private int chance;
	[ExposeProperty]
	public int Chance{
		get{ return chance; }
		set{chance=value;}
	}
	[SerializeField] private string infoandrequirements;
	[ExposeProperty]
	public string Infoandrequirements{
		get{ return infoandrequirements; }
		set{infoandrequirements=value;}
	}
	[SerializeField] private int missiontypeno;
	[ExposeProperty]
	public int Missiontypeno{
		get{ return missiontypeno; }
		set{missiontypeno=value;}
	}
	/// <summary>
	/// Categoryno is a string here but an int in SpecialQuestListData, so copying between the two
	/// classes needs an explicit parse or ToString.
	/// </summary>
	[SerializeField] private string categoryno;
	[ExposeProperty]
	public string Categoryno{
		get{ return categoryno; }
		set{categoryno=value;}
	}
	/// <summary>
	/// The field and property are spelled amoun1 and Amoun1, next to amount2. Renaming the field
	/// would detach it from saved data.
	/// </summary>
	[SerializeField] private int amoun1;
	[ExposeProperty]
	public int Amoun1{
		get{ return amoun1; }
		set{amoun1=value;}
	}
	/// <summary>
	/// Amount2 is a float here but an int in SpecialQuestListData. Assigning this value there needs
	/// a cast, which drops the fraction, so 2.75 becomes 2.
	/// </summary>
	[SerializeField] private float amount2;
	[ExposeProperty]
	public float Amount2{
		get{ return amount2; }
		set{amount2=value;}
	}
	[SerializeField] private int rewardamount;
	[ExposeProperty]
	public int Rewardamount{
		get{ return rewardamount; }
		set{rewardamount=value;}
	}
	[SerializeField] private int xpamount;
	[ExposeProperty]
	public int Xpamount{
		get{ return xpamount; }
		set{xpamount=value;}
	}
	[SerializeField] private int famepointamount;
	[ExposeProperty]
	public int Famepointamount{
		get{ return famepointamount; }
		set{famepointamount=value;}
	}
	[SerializeField] private string rewardtype;
	[ExposeProperty]
	public string Rewardtype{
		get{ return rewardtype; }
		set{rewardtype=value;}
	}
	
}
/// <summary>
/// Has the assignment fields without Forlevel and Chance, and with Categoryno and Amount2 as ints
/// instead of a string and a float.
/// </summary>
[Serializable]
public class SpecialQuestListData{
	[SerializeField] private int no;
	[ExposeProperty]
	public int NO{
		get{ return no; }
		set{no=value;}
	}
	[SerializeField] private string infoandrequirements;
	[ExposeProperty]
	public string Infoandrequirements{
		get{ return infoandrequirements; }
		set{infoandrequirements=value;}
	}
	[SerializeField] private int missiontypeno;
	[ExposeProperty]
	public int Missiontypeno{
		get{ return missiontypeno; }
		set{missiontypeno=value;}
	}
	[SerializeField] private int categoryno;
	[ExposeProperty]
	public int Categoryno{
		get{ return categoryno; }
		set{categoryno=value;}
	}
	[SerializeField] private int amoun1;
	[ExposeProperty]
	public int Amoun1{
		get{ return amoun1; }
		set{amoun1=value;}
	}
	[SerializeField] private int amount2;
	[ExposeProperty]
	public int Amount2{
		get{ return amount2; }
		set{amount2=value;}
	}
	[SerializeField] private int rewardamount;
	[ExposeProperty]
	public int Rewardamount{
		get{ return rewardamount; }
		set{rewardamount=value;}
	}
	[SerializeField] private string rewardtype;
	[ExposeProperty]
	public string Rewardtype{
		get{ return rewardtype; }
		set{rewardtype=value;}
	}
	[SerializeField] private int xpamount;
	[ExposeProperty]
	public int Xpamount{
		get{ return xpamount; }
		set{xpamount=value;}
	}
	[SerializeField] private int famepointamount;
	[ExposeProperty]
	public int Famepointamount{
		get{ return famepointamount; }
		set{famepointamount=value;}
	}
	
}
/// <summary>
/// Each view, income, fan and cost figure is a separate int with no link enforced between them, so,
/// for example, Baseview may be set above Maxview.
/// </summary>
[Serializable]
public class CategorySheetData{
	[SerializeField] private int no;
	[ExposeProperty]
	public int No{
		get{ return no; }
		set{no=value;}
	}
	[SerializeField] private string catagories;
	[ExposeProperty]
	public string Catagories{
		get{ return catagories; }
		set{catagories=value;}
	}
	[SerializeField] private int baseview;
	[ExposeProperty]
	public int Baseview{
		get{ return baseview; }
		set{baseview=value;}
	}
	[SerializeField] private int maxview;
	[ExposeProperty]
	public int Maxview{
		get{ return maxview; }
		set{maxview=value;}
	}
	[SerializeField] private int maxincome;
	[ExposeProperty]
	public int Maxincome{
		get{ return maxincome; }
		set{maxincome=value;}
	}
	[SerializeField] private int maxfan;
	[ExposeProperty]
	public int Maxfan{
		get{ return maxfan; }
		set{maxfan=value;}
	}
	[SerializeField] private int baseaverageview;
	[ExposeProperty]
	public int Baseaverageview{
		get{ return baseaverageview; }
		set{baseaverageview=value;}
	}
	[SerializeField] private int basecost;
	[ExposeProperty]
	public int Basecost{
		get{ return basecost; }
		set{basecost=value;}
	}
	[SerializeField] private int maxteleviewinstudio;
	[ExposeProperty]
	public int Maxteleviewinstudio{
		get{ return maxteleviewinstudio; }
		set{maxteleviewinstudio=value;}
	}
	[SerializeField] private int leveltounlock;
	[ExposeProperty]
	public int Leveltounlock{
		get{ return leveltounlock; }
		set{leveltounlock=value;}
	}
	/// <summary>
	/// These three values are strings, so any number they carry must be parsed by the code that
	/// reads them.
	/// </summary>
	[SerializeField] private string goodpreid;
	[ExposeProperty]
	public string Goodpreid{
		get{ return goodpreid; }
		set{goodpreid=value;}
	}
	[SerializeField] private string badpre;
	[ExposeProperty]
	public string Badpre{
		get{ return badpre; }
		set{badpre=value;}
	}
	[SerializeField] private string goodhourstart;
	[ExposeProperty]
	public string Goodhourstart{
		get{ return goodhourstart; }
		set{goodhourstart=value;}
	}
	
}
/// <summary>
/// Holds eleven text values and nothing else, and each property passes its string through
/// unchanged.
/// </summary>
[Serializable]
public class CommentsTextData{
	[SerializeField] private string righthour;
	[ExposeProperty]
	public string Righthour{
		get{ return righthour; }
		set{righthour=value;}
	}
	[SerializeField] private string wronghour;
	[ExposeProperty]
	public string Wronghour{
		get{ return wronghour; }
		set{wronghour=value;}
	}
	[SerializeField] private string rightpretele;
	[ExposeProperty]
	public string Rightpretele{
		get{ return rightpretele; }
		set{rightpretele=value;}
	}
	[SerializeField] private string wrongpretele;
	[ExposeProperty]
	public string Wrongpretele{
		get{ return wrongpretele; }
		set{wrongpretele=value;}
	}
	[SerializeField] private string cartoon;
	[ExposeProperty]
	public string Cartoon{
		get{ return cartoon; }
		set{cartoon=value;}
	}
	[SerializeField] private string sport;
	[ExposeProperty]
	public string Sport{
		get{ return sport; }
		set{sport=value;}
	}
	[SerializeField] private string cooking;
	[ExposeProperty]
	public string Cooking{
		get{ return cooking; }
		set{cooking=value;}
	}
	[SerializeField] private string music;
	[ExposeProperty]
	public string Music{
		get{ return music; }
		set{music=value;}
	}
	/// <summary>
	/// The property is NEWS in upper case over the field news, so code must use NEWS while saved
	/// data is keyed by news.
	/// </summary>
	[SerializeField] private string news;
	[ExposeProperty]
	public string NEWS{
		get{ return news; }
		set{news=value;}
	}
	[SerializeField] private string gameshow;
	[ExposeProperty]
	public string Gameshow{
		get{ return gameshow; }
		set{gameshow=value;}
	}
	[SerializeField] private string commercials;
	[ExposeProperty]
	public string Commercials{
		get{ return commercials; }
		set{commercials=value;}
	}
	
}
/// <summary>
/// Minlvl is a string while Maxlvl is an int, so checking a level against this range needs the
/// lower bound parsed first; for example, "5" must become 5 before testing 5 &lt;= level &lt;=
/// Maxlvl.
/// </summary>
[Serializable]
public class OfferINtervalData{
	[SerializeField] private string minlvl;
	[ExposeProperty]
	public string Minlvl{
		get{ return minlvl; }
		set{minlvl=value;}
	}
	[SerializeField] private int maxlvl;
	[ExposeProperty]
	public int Maxlvl{
		get{ return maxlvl; }
		set{maxlvl=value;}
	}
	[SerializeField] private int intervalbasedonhour;
	[ExposeProperty]
	public int Intervalbasedonhour{
		get{ return intervalbasedonhour; }
		set{intervalbasedonhour=value;}
	}
	
}
/// <summary>
/// Requiredprecategory is stored as text and Stars as a float, so a value like 4.5 keeps its
/// fraction, while Minrequiredlevel and Reward hold whole numbers only.
/// </summary>
[Serializable]
public class CommercialsData{
	/// <summary>
	/// This name field belongs only to this class, which declares no base type, so it does not
	/// overlap with any inherited name member.
	/// </summary>
	[SerializeField] private string name;
	[ExposeProperty]
	public string Name{
		get{ return name; }
		set{name=value;}
	}
	[SerializeField] private int minrequiredlevel;
	[ExposeProperty]
	public int Minrequiredlevel{
		get{ return minrequiredlevel; }
		set{minrequiredlevel=value;}
	}
	[SerializeField] private float stars;
	[ExposeProperty]
	public float Stars{
		get{ return stars; }
		set{stars=value;}
	}
	[SerializeField] private string requiredprecategory;
	[ExposeProperty]
	public string Requiredprecategory{
		get{ return requiredprecategory; }
		set{requiredprecategory=value;}
	}
	[SerializeField] private int reward;
	[ExposeProperty]
	public int Reward{
		get{ return reward; }
		set{reward=value;}
	}
	
}
