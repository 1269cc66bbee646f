using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the per-hour category plans for yesterday, today and tomorrow and paints them onto the
/// slot images; each array index is one broadcast hour, sized from TodaySlots_img.
/// </summary>
public class CategorizedColoredSlots : MonoBehaviour
{
	//Singleton
	public static CategorizedColoredSlots Instance;

	//DesignVariables
	[Header("Design vars:")]
	public float FanFactorRightSlot;

	//Category Colors
	[Header("Category Colors:")]
	public Color NEWSSlot_clr;
	public Color CookingSlot_clr;
	public Color CartoonSlot_clr;
	public Color SportsSlot_clr;
	public Color MusicSlot_clr;
	public Color GameShowSlot_clr;
	[Space]
	public Color NoColorSlot_clr;

	//UI Elements
	[Header("UI Elements:")]
	public Image[] TodaySlots_img = new Image[24];
	public Image[] TomorrowSlots_img = new Image[24];

	/// <summary>
	/// Static, so the plans are shared by every instance and survive scene reloads; they stay null
	/// until CategorizedColorSlots_FirstTime runs.
	/// </summary>
	public static Category.CategoryName[] YesterdaySlotsCategory;
	public static Category.CategoryName[] TodaySlotsCategory;
	public static Category.CategoryName[] TomorrowSlotsCategory;


	void Awake()
	{
		Instance = this;

		//load FanFactorRightSlot
		if (PlayerPrefs.HasKey("ColoredSlotsFanFactorRightSlot"))
		{
			// Keeps the design value from the Inspector unless a saved value exists under this
			// key.
			FanFactorRightSlot = DataAccessManager.Deserialize<float>("ColoredSlotsFanFactorRightSlot");
		}
	}

	//Create random telecasts
	public void CategorizedColorSlots_FirstTime ()
	{
		int length;
		//one of all categories have been unventilated is:
		int categories = 3;
		// The checks run in order and each overwrites the last, so categories ends at the highest
		// unlocked tier; a later unlock without an earlier one still raises the count.
		if (DataHandler.Level >= DataHandler.Categories[Category.CategoryName.Sport].UnlockLevel)
		{
			categories = 4;
		}
		if (DataHandler.Level >= DataHandler.Categories[Category.CategoryName.Music].UnlockLevel)
		{
			categories = 5;
		}
		if (DataHandler.Level >= DataHandler.Categories[Category.CategoryName.GameShow].UnlockLevel)
		{
			categories = 6;
		}

		// Yesterday has the same length as the today image array, so both days index the same
		// hours.
		YesterdaySlotsCategory = new Category.CategoryName[TodaySlots_img.Length];

		//Create yesterday's telecasts
		for (int i = 0; i < YesterdaySlotsCategory.Length; i++)
		{
			// Hours outside the available range are left at the enum's default value, which
			// ColorSlots never paints.
			if (i >= AvailableHoursHandler.AvailableHoursHandlerScript.availableHourStart && i < AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd)
			{
				// Random.Range with int arguments excludes the max, so 3 picks among NEWS, Cooking
				// and Cartoon, and 6 adds Sport, Music and GameShow.
				switch (UnityEngine.Random.Range(0, categories))
				{
					case 0:
						// Values 0 to 2 with the inclusive loop below give runs of 1 to 3 hours.
						length = UnityEngine.Random.Range(0, 3);		//random telecast category have between 1 and 3 slots 
						//dont let the telecast pass the end of availableHours
						if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 1)
						{
							// One hour is left before availableHourEnd, so the run is a single
							// slot.
							length = 0;
						}
						else if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 2)
						{
							length = 1;
						}
						// Each pass writes slot i and advances i, so the run covers i to i+length;
						// with three or more hours left it can still reach past availableHourEnd
						// when length is 2.
						for (int j = 0; j <= length; j++)
						{
							YesterdaySlotsCategory[i] = Category.CategoryName.NEWS;
							i += 1;		//Skip the next slot if it has repeated collor
						}
						break;
					case 1:
						length = UnityEngine.Random.Range(0, 3);		//random telecast category have between 1 and 3 slots 
						//dont let the telecast pass the end of availableHours
						if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 1)
						{
							length = 0;
						}
						else if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 2)
						{
							length = 1;
						}
						for (int j = 0; j <= length; j++)
						{
							YesterdaySlotsCategory[i] = Category.CategoryName.Cooking;
							i += 1;		//Skip the next slot if it has repeated collor
						}
						break;
					case 2:
						length = UnityEngine.Random.Range(0, 3);		//random telecast category have between 1 and 3 slots 
						//dont let the telecast pass the end of availableHours
						if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 1)
						{
							length = 0;
						}
						else if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 2)
						{
							length = 1;
						}
						for (int j = 0; j <= length; j++)
						{
							YesterdaySlotsCategory[i] = Category.CategoryName.Cartoon;
							i += 1;		//Skip the next slot if it has repeated collor
						}
						break;
					case 3:
						length = UnityEngine.Random.Range(0, 3);		//random telecast category have between 1 and 3 slots 
						//dont let the telecast pass the end of availableHours
						if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 1)
						{
							length = 0;
						}
						else if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 2)
						{
							length = 1;
						}
						for (int j = 0; j <= length; j++)
						{
							YesterdaySlotsCategory[i] = Category.CategoryName.Sport;
							i += 1;		//Skip the next slot if it has repeated collor
						}
						break;
					case 4:
						length = UnityEngine.Random.Range(0, 3);		//random telecast category have between 1 and 3 slots 
						//dont let the telecast pass the end of availableHours
						if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 1)
						{
							length = 0;
						}
						else if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 2)
						{
							length = 1;
						}
						for (int j = 0; j <= length; j++)
						{
							YesterdaySlotsCategory[i] = Category.CategoryName.Music;
							i += 1;		//Skip the next slot if it has repeated collor
						}
						break;
					case 5:
						length = UnityEngine.Random.Range(0, 3);		//random telecast category have between 1 and 3 slots 
						//dont let the telecast pass the end of availableHours
						if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 1)
						{
							length = 0;
						}
						else if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 2)
						{
							length = 1;
						}
						for (int j = 0; j <= length; j++)
						{
							YesterdaySlotsCategory[i] = Category.CategoryName.GameShow;
							i += 1;		//Skip the next slot if it has repeated collor
						}
						break;
				}
				// The inner loop leaves i one past the run and the for loop adds one more, so
				// stepping back lets the next run start right after this one. Example: start 10,
				// length 1 fills 10 and 11, i becomes 12, then 11, then the for step makes it 12.
				i -= 1;		//Dont skip one slot
			}
		}

		//Create today's telecasts
		TodaySlotsCategory = new Category.CategoryName[TodaySlots_img.Length];
		// Today's first plan is a fixed layout covering all 24 hours, using only the three base
		// categories; it needs at least 24 image slots.
		TodaySlotsCategory[0] = Category.CategoryName.Cartoon;
		TodaySlotsCategory[1] = Category.CategoryName.Cartoon;
		TodaySlotsCategory[2] = Category.CategoryName.Cartoon;
		TodaySlotsCategory[3] = Category.CategoryName.Cartoon;
		TodaySlotsCategory[4] = Category.CategoryName.Cooking;
		TodaySlotsCategory[5] = Category.CategoryName.Cooking;
		TodaySlotsCategory[6] = Category.CategoryName.Cooking;
		TodaySlotsCategory[7] = Category.CategoryName.Cooking;
		TodaySlotsCategory[8] = Category.CategoryName.Cooking;
		TodaySlotsCategory[9] = Category.CategoryName.Cartoon;
		TodaySlotsCategory[10] = Category.CategoryName.Cartoon;
		TodaySlotsCategory[11] = Category.CategoryName.NEWS;
		TodaySlotsCategory[12] = Category.CategoryName.NEWS;
		TodaySlotsCategory[13] = Category.CategoryName.NEWS;
		TodaySlotsCategory[14] = Category.CategoryName.NEWS;
		TodaySlotsCategory[15] = Category.CategoryName.Cartoon;
		TodaySlotsCategory[16] = Category.CategoryName.Cartoon;
		TodaySlotsCategory[17] = Category.CategoryName.NEWS;
		TodaySlotsCategory[18] = Category.CategoryName.NEWS;
		TodaySlotsCategory[19] = Category.CategoryName.Cartoon;
		TodaySlotsCategory[20] = Category.CategoryName.Cartoon;
		TodaySlotsCategory[21] = Category.CategoryName.NEWS;
		TodaySlotsCategory[22] = Category.CategoryName.NEWS;
		TodaySlotsCategory[23] = Category.CategoryName.NEWS;

		//Create tomorrow's telecasts
		TomorrowSlotsCategory = new Category.CategoryName[TodaySlots_img.Length];
		// Tomorrow's first plan is also fixed; CategorizedColorTomorrowSlots later replaces it
		// with a random one.
		TomorrowSlotsCategory[0] = Category.CategoryName.NEWS;
		TomorrowSlotsCategory[1] = Category.CategoryName.NEWS;
		TomorrowSlotsCategory[2] = Category.CategoryName.Cooking;
		TomorrowSlotsCategory[3] = Category.CategoryName.Cooking;
		TomorrowSlotsCategory[4] = Category.CategoryName.Cooking;
		TomorrowSlotsCategory[5] = Category.CategoryName.NEWS;
		TomorrowSlotsCategory[6] = Category.CategoryName.NEWS;
		TomorrowSlotsCategory[7] = Category.CategoryName.Cooking;
		TomorrowSlotsCategory[8] = Category.CategoryName.Cooking;
		TomorrowSlotsCategory[9] = Category.CategoryName.Cooking;
		TomorrowSlotsCategory[10] = Category.CategoryName.Cartoon;
		TomorrowSlotsCategory[11] = Category.CategoryName.Cartoon;
		TomorrowSlotsCategory[12] = Category.CategoryName.Cartoon;
		TomorrowSlotsCategory[13] = Category.CategoryName.Cartoon;
		TomorrowSlotsCategory[14] = Category.CategoryName.NEWS;
		TomorrowSlotsCategory[15] = Category.CategoryName.NEWS;
		TomorrowSlotsCategory[16] = Category.CategoryName.Cooking;
		TomorrowSlotsCategory[17] = Category.CategoryName.Cooking;
		TomorrowSlotsCategory[18] = Category.CategoryName.Cartoon;
		TomorrowSlotsCategory[19] = Category.CategoryName.Cartoon;
		TomorrowSlotsCategory[20] = Category.CategoryName.NEWS;
		TomorrowSlotsCategory[21] = Category.CategoryName.NEWS;
		TomorrowSlotsCategory[22] = Category.CategoryName.NEWS;
		TomorrowSlotsCategory[23] = Category.CategoryName.NEWS;
	}

	/// <summary>
	/// Builds a new random plan for tomorrow, with the same run rules as yesterday's in
	/// CategorizedColorSlots_FirstTime.
	/// </summary>
	public void CategorizedColorTomorrowSlots()
	{
		int length;
		//one of all categories have been unventilated is:
		int categories = 3;
		if (DataHandler.Level >= DataHandler.Categories[Category.CategoryName.Sport].UnlockLevel)
		{
			categories = 4;
		}
		if (DataHandler.Level >= DataHandler.Categories[Category.CategoryName.Music].UnlockLevel)
		{
			categories = 5;
		}
		if (DataHandler.Level >= DataHandler.Categories[Category.CategoryName.GameShow].UnlockLevel)
		{
			categories = 6;
		}

		//Create tomorrow's telecasts
		TomorrowSlotsCategory = new Category.CategoryName[TodaySlots_img.Length];
		for (int i = 0; i < TomorrowSlotsCategory.Length; i++)
		{
			if (i >= AvailableHoursHandler.AvailableHoursHandlerScript.availableHourStart && i < AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd)
			{
				// A result of 3 only happens once Sport is unlocked, and 5 only once GameShow is
				// unlocked.
				switch (UnityEngine.Random.Range(0, categories))		//one of all categories have been unventilated x: 3->no sport category, 5->no GameShow category
				{
					case 0:
						length = UnityEngine.Random.Range(0, 3);		//random telecast category have between 1 and 3 slots 
																		//dont let the telecast pass the end of availableHours
						if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 1)
						{
							length = 0;
						}
						else if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 2)
						{
							length = 1;
						}
						for (int j = 0; j <= length; j++)
						{
							TomorrowSlotsCategory[i] = Category.CategoryName.NEWS;
							i += 1;		//Skip the next slot if it has repeated collor
						}
						break;
					case 1:
						length = UnityEngine.Random.Range(0, 3);		//random telecast category have between 1 and 3 slots 
																		//dont let the telecast pass the end of availableHours
						if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 1)
						{
							length = 0;
						}
						else if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 2)
						{
							length = 1;
						}
						for (int j = 0; j <= length; j++)
						{
							TomorrowSlotsCategory[i] = Category.CategoryName.Cooking;
							i += 1;		//Skip the next slot if it has repeated collor
						}
						break;
					case 2:
						length = UnityEngine.Random.Range(0, 3);		//random telecast category have between 1 and 3 slots 
																		//dont let the telecast pass the end of availableHours
						if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 1)
						{
							length = 0;
						}
						else if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 2)
						{
							length = 1;
						}
						for (int j = 0; j <= length; j++)
						{
							TomorrowSlotsCategory[i] = Category.CategoryName.Cartoon;
							i += 1;		//Skip the next slot if it has repeated collor
						}
						break;
					case 3:
						length = UnityEngine.Random.Range(0, 3);		//random telecast category have between 1 and 3 slots 
																		//dont let the telecast pass the end of availableHours
						if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 1)
						{
							length = 0;
						}
						else if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 2)
						{
							length = 1;
						}
						for (int j = 0; j <= length; j++)
						{
							TomorrowSlotsCategory[i] = Category.CategoryName.Sport;
							i += 1;		//Skip the next slot if it has repeated collor
						}
						break;
					case 4:
						length = UnityEngine.Random.Range(0, 3);		//random telecast category have between 1 and 3 slots 
																		//dont let the telecast pass the end of availableHours
						if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 1)
						{
							length = 0;
						}
						else if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 2)
						{
							length = 1;
						}
						for (int j = 0; j <= length; j++)
						{
							TomorrowSlotsCategory[i] = Category.CategoryName.Music;
							i += 1;		//Skip the next slot if it has repeated collor
						}
						break;
					case 5:
						length = UnityEngine.Random.Range(0, 3);		//random telecast category have between 1 and 3 slots 
																		//dont let the telecast pass the end of availableHours
						if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 1)
						{
							length = 0;
						}
						else if (AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - i == 2)
						{
							length = 1;
						}
						for (int j = 0; j <= length; j++)
						{
							TomorrowSlotsCategory[i] = Category.CategoryName.GameShow;
							i += 1;		//Skip the next slot if it has repeated collor
						}
						break;
				}
				// Steps back one so the for loop's own increment starts the next run right after
				// this one.
				i -= 1;		//Dont skip one slot

			}
		}
	}

	//check telecast match categorized colored slot
	public bool CheckTelecastCategorySlots(Telecast tele, bool isToday)
	{
		// When isToday is false the check uses yesterday's plan, not tomorrow's.
		Category.CategoryName teleCategory = tele.category.CatName;
		if (isToday)
		{
			switch (tele.Length)
			{
				case 1:		//Single length telecast
					if (TodaySlotsCategory[tele.StartHour] == teleCategory)
					{
						return true;
					}
					break;
				case 2:		//Double length telecast
					if (TodaySlotsCategory[tele.StartHour] == teleCategory &&
						TodaySlotsCategory[tele.StartHour + 1] == teleCategory)
					{
						return true;
					}
					break;
				case 3:		//Triple length telecast
					// StartHour + 2 has to stay within the array, so a triple telecast can start
					// no later than two hours before the last slot.
					if (TodaySlotsCategory[tele.StartHour] == teleCategory &&
						TodaySlotsCategory[tele.StartHour + 1] == teleCategory &&
						TodaySlotsCategory[tele.StartHour + 2] == teleCategory)
					{
						return true;
					}
					break;
			}
		}
		else
		{
			switch (tele.Length)
			{
				case 1:		//Single length telecast
					if (YesterdaySlotsCategory[tele.StartHour] == teleCategory)
					{
						return true;
					}
					break;
				case 2:		//Double length telecast
					if (YesterdaySlotsCategory[tele.StartHour] == teleCategory &&
						YesterdaySlotsCategory[tele.StartHour + 1] == teleCategory)
					{
						return true;
					}
					break;
				case 3:		//Triple length telecast
					if (YesterdaySlotsCategory[tele.StartHour] == teleCategory &&
						YesterdaySlotsCategory[tele.StartHour + 1] == teleCategory &&
						YesterdaySlotsCategory[tele.StartHour + 2] == teleCategory)
					{
						return true;
					}
					break;
			}
		}
		return false;
	}

	//changeSlotsColor
	public void ColorSlots (bool isToday)
	{
		// Only hours inside the available range get a colour; the others keep whatever colour they
		// had, so call ColorlessSlots first to clear them.
		if (isToday)
		{
			for (int i = 0; i < TodaySlotsCategory.Length; i++)
			{
				if (i >= AvailableHoursHandler.AvailableHoursHandlerScript.availableHourStart && i < AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd)
				{
					switch (TodaySlotsCategory[i])
					{
						case Category.CategoryName.NEWS:
							TodaySlots_img[i].color = NEWSSlot_clr;
							break;
						case Category.CategoryName.Cooking:
							TodaySlots_img[i].color = CookingSlot_clr;
							break;
						case Category.CategoryName.Cartoon:
							TodaySlots_img[i].color = CartoonSlot_clr;
							break;
						case Category.CategoryName.Sport:
							TodaySlots_img[i].color = SportsSlot_clr;
							break;
						case Category.CategoryName.Music:
							TodaySlots_img[i].color = MusicSlot_clr;
							break;
						case Category.CategoryName.GameShow:
							TodaySlots_img[i].color = GameShowSlot_clr;
							break;
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < TomorrowSlotsCategory.Length; i++)
			{
				if (i >= AvailableHoursHandler.AvailableHoursHandlerScript.availableHourStart && i < AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd)
				{
					switch (TomorrowSlotsCategory[i])
					{
						case Category.CategoryName.NEWS:
							TomorrowSlots_img[i].color = NEWSSlot_clr;
							break;
						case Category.CategoryName.Cooking:
							TomorrowSlots_img[i].color = CookingSlot_clr;
							break;
						case Category.CategoryName.Cartoon:
							TomorrowSlots_img[i].color = CartoonSlot_clr;
							break;
						case Category.CategoryName.Sport:
							TomorrowSlots_img[i].color = SportsSlot_clr;
							break;
						case Category.CategoryName.Music:
							TomorrowSlots_img[i].color = MusicSlot_clr;
							break;
						case Category.CategoryName.GameShow:
							TomorrowSlots_img[i].color = GameShowSlot_clr;
							break;
					}
				}
			}
		}
	}

	//remove CategorizedColors from slots
	public void ColorlessSlots (bool isToday)
	{
		if (isToday)
		{
			// Both branches loop over TomorrowSlotsCategory's length, so that array must be set
			// and no longer than either image array.
			for (int i = 0; i < TomorrowSlotsCategory.Length; i++)
			{
				TodaySlots_img[i].color = NoColorSlot_clr;
			}
		}
		else
		{
			for (int i = 0; i < TomorrowSlotsCategory.Length; i++)
			{
				TomorrowSlots_img[i].color = NoColorSlot_clr;
			}
		}
	}
}
