/*
 * Reads game totals from DataHandler, PlayerPrefs and two other screen singletons each time the
 * screen is enabled, and turns each total into a 0 to 1 bar by dividing it by a target, usually
 * taken from the achievements table. OnEnable also stores three counts in fields that SetPopup
 * reads again, so the popup shows the values from the last enable. SetPopup first promotes eight
 * statistic-based flags, then fills the popup for the requested achievement and remembers its
 * name. ClaimAchievment, called after that, reads the remembered name, pays that row's coin, gem
 * and XP amounts and marks the flag as claimed. Table rows are addressed by fixed indexes 0 to 14,
 * in the same order as the achievement images.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Screen that shows the player's statistics, fills one progress image per achievement, and opens a
/// popup where a finished achievement can be claimed. Each achievement's claim state is a
/// PlayerPrefs int: 1 means it can be claimed and 2 means it has been claimed. This class writes 1
/// for the goals counted in the statistics, and 2 on a claim.
/// </summary>
public class AchivementsInUI : MonoBehaviour {

	/// <summary>
	/// Static reference to the live instance, assigned in Awake, so other code can call SetPopup or
	/// ClaimAchievment without a scene lookup.
	/// </summary>
	public static AchivementsInUI AchivementsInUIScript;

	/// <summary>
	/// Inspector reference that OnEnable copies into Studio.StudioScript only when that static is
	/// still null.
	/// </summary>
	public Studio StudioScript;

	public PersianText ChannelNameText;

	[Header ("Statistics UI")]

	public Text MostFans, BestRank, ProducedVideos, BoughtVideos;
	/// <summary>
	/// The PersianText fields are written through LocalizationManager.SetManualText, while the
	/// plain Text fields get their text assigned directly.
	/// </summary>
	public PersianText TotalPlayedTime;

	[Header("Achivements")]
	public  Image Record100Videoes;
	public  Image ManageChannelFor2Years;
	public  Image Gain1MFans;
	public  Image BuyAndUpgradeAllEquipments;
	public  Image Buy100FromAgancy;
	public  Image ReachLevel50;
	public  Image ReachRank1;
	public  Image Fulfil100Contracts;
	public  Image Click1000Comments;
	public  Image Have5Studios;
	public  Image Show100Commercial;
	public  Image Creat10Videos4Stars;
	public  Image HaveAllInvestments;
	public  Image Level10InAllCategories;
	public  Image Unlock50ChannelLogos;

	[Header("AchivementsPopup")]
	public GameObject AchievmentPopup;
	/// <summary>
	/// Hidden at the start of every SetPopup call, and shown only when the chosen achievement's
	/// flag is exactly 1.
	/// </summary>
	public  GameObject ClaimButton;
	public PersianText ClaimButtonText;
	public PersianText AchievmentText;
	public Text ProgressText;
	public Slider ProgressSlider;
	public Text AchievmentCoinRewardText;
	public Text AchievmentGemRewardText;
	/// <summary>
	/// Row i supplies the target (Amounts) and the coin and gem rewards shown in the popup; rows 0
	/// to 14 are read, so the table needs at least 15 rows or the indexing throws.
	/// </summary>
	public AchievementsExcel ExcelOfAchievements;
	/// <summary>
	/// Set by SetPopup and read by ClaimAchievment, so a claim always applies to the achievement
	/// whose popup was opened last; before any popup it is null and a claim matches no case.
	/// </summary>
	string AchievmentNameToClaim;
	/// <summary>
	/// Sum of the levels of bought equipment, computed in OnEnable and read again by SetPopup.
	/// </summary>
	int EquipmentValue;
	/// <summary>
	/// Studio count from the NumberOfStudios pref, computed in OnEnable and read again by SetPopup.
	/// </summary>
	float TempHave5StudiosProgress;
	/// <summary>
	/// Number of bought investments, computed in OnEnable and read again by SetPopup.
	/// </summary>
	int InvestmentValue;
	/// <summary>
	/// Assigned in Awake so the static reference exists before any Start or OnEnable of other
	/// objects runs.
	/// </summary>
	void Awake(){
		AchivementsInUIScript = this;
	}
	
	/// <summary>
	/// Sets the channel name and the localized claim label when the object first starts.
	/// </summary>
	void Start () {
		LocalizationManager.Instance.SetManualText(ChannelNameText, DataHandler.ChannelName);
		LocalizationManager.Instance.SetManualText(ClaimButtonText, LocalizationManager.Instance.GetCodeText("Achievment_Claim"));
	}
	/// <summary>
	/// Runs every time the screen is activated, so the statistics and every bar are rebuilt from
	/// current data on each opening.
	/// </summary>
	void OnEnable(){
		// The channel name is set again only when the ChannelName pref exists.
		if (PlayerPrefs.HasKey("ChannelName")){
			LocalizationManager.Instance.SetManualText(ChannelNameText, DataHandler.ChannelName);
		}

		MostFans.text = DataHandler.MaxTeleFans.ToString();
		BestRank.text = DataHandler.MaxReachedRanked.ToString();
		ProducedVideos.text = DataHandler.TotalMadeTeles.ToString();
		BoughtVideos.text = DataHandler.TotalAgencyBought.ToString();
		// Year, month and day are each shown one lower than stored. For example, time_year 3,
		// time_mounth 1 and time_day 10 show 2 years, 0 months and 9 days, each number followed by
		// its localized unit text.
		LocalizationManager.Instance.SetManualText(TotalPlayedTime, ((DataHandler.time_year - 1).ToString() + LocalizationManager.Instance.GetCodeText("Profile_Info_TotalPlayTime_Year")) + ((DataHandler.time_mounth - 1).ToString() + LocalizationManager.Instance.GetCodeText("Profile_Info_TotalPlayTime_Month")) + ((DataHandler.time_day - 1).ToString() + LocalizationManager.Instance.GetCodeText("Profile_Info_TotalPlayTime_Day")));

		// Falls back to the inspector reference, because the four-star video bar below reads
		// Studio.StudioScript and would throw on null.
		if (Studio.StudioScript == null) {
			Studio.StudioScript = StudioScript;
		}
		//set progress
		Record100Videoes.fillAmount = Mathf.Clamp((float)DataHandler.TotalMadeTeles / ExcelOfAchievements.dataArray[0].Amounts, 0, 1);

		// Like the bar above, the count is cast to float before dividing, since an int divide
		// gives 0 for anything under the target. For example, 40 over an Amounts of 100 gives 0.4,
		// and 250 gives 2.5, clamped to 1. time_year is used as stored here, not reduced by one as
		// in the play-time text.
		ManageChannelFor2Years.fillAmount = Mathf.Clamp((float)DataHandler.time_year / ExcelOfAchievements.dataArray[1].Amounts, 0, 1);

		Gain1MFans.fillAmount = Mathf.Clamp((float)DataHandler.Fans / ExcelOfAchievements.dataArray[2].Amounts, 0, 1);


		// Reset first because the field keeps its value between enables; without this the sum
		// would grow on every opening.
		EquipmentValue = 0;
		// Only bought items count; an unbought item adds nothing whatever its Level.
		for (int i = 0; i < DataHandler.EquipmentItems.Length; i++) {
			if(DataHandler.EquipmentItems [i].IsBought){EquipmentValue += DataHandler.EquipmentItems [i].Level;}
		}

		// The target is three levels per item and no table row is used, since row 3 only supplies
		// rewards. For example, 4 items with bought levels 3 and 2 give 5 / 12 ≈ 0.42.
		BuyAndUpgradeAllEquipments.fillAmount = Mathf.Clamp((EquipmentValue / (DataHandler.EquipmentItems.Length * 3f)), 0, 1);

		Buy100FromAgancy.fillAmount = Mathf.Clamp((float)DataHandler.TotalAgencyBought / ExcelOfAchievements.dataArray[4].Amounts, 0, 1);

		ReachLevel50.fillAmount = Mathf.Clamp((float)DataHandler.Level / ExcelOfAchievements.dataArray[5].Amounts, 0, 1);

		// The rank bar is the reciprocal of the best rank, so rank 4 gives 0.25 and rank 1 fills
		// it. A value of 0 or below shows empty, which also avoids dividing by zero. No clamp is
		// needed because any rank of 1 or more gives at most 1.
		ReachRank1.fillAmount = DataHandler.MaxReachedRanked > 0 ? 1f / DataHandler.MaxReachedRanked : 0f;

		Fulfil100Contracts.fillAmount = Mathf.Clamp((float)DataHandler.TotalDoneQuests / ExcelOfAchievements.dataArray[7].Amounts, 0, 1);

		Click1000Comments.fillAmount = Mathf.Clamp((float)DataHandler.TotalComments / ExcelOfAchievements.dataArray[8].Amounts, 0, 1);

		// Reset so the loop below starts from zero on every enable.
		TempHave5StudiosProgress = 0;
		// Adds one per studio, so the result equals NumberOfStudios when it is positive, and 0
		// when the key is missing (GetInt returns 0) or the value is not positive.
		for (int i = 1; i <= PlayerPrefs.GetInt ("NumberOfStudios"); i++) {
			TempHave5StudiosProgress++;
		}

		// Fixed target of 5 instead of a table row. For example, 3 studios give 0.6 and 7 are
		// clamped to 1.
		Have5Studios.fillAmount = Mathf.Clamp01(TempHave5StudiosProgress / 5f);

		Show100Commercial.fillAmount = Mathf.Clamp((float)DataHandler.TotalTakenCommercial / ExcelOfAchievements.dataArray[10].Amounts, 0, 1);

		// Reads through Studio.StudioScript, which the fallback above has just ensured is set when
		// the inspector reference exists.
		Creat10Videos4Stars.fillAmount = Mathf.Clamp((float)Studio.StudioScript.NumberOf4StarsVideoes / ExcelOfAchievements.dataArray[11].Amounts, 0, 1);

		// Reset, then count the bought investment items; each one adds one, whatever else it
		// holds.
		InvestmentValue = 0;
		for (int i = 0; i < DataHandler.InvestmentItems.Length; i++) {
			if(DataHandler.InvestmentItems [i].IsBought){InvestmentValue ++;}
		}

		// Fraction of all investments that are bought. For example, 3 of 8 gives 0.375.
		HaveAllInvestments.fillAmount = Mathf.Clamp((float)InvestmentValue / DataHandler.InvestmentItems.Length, 0, 1);

		// The pref count is divided by a fixed 60 rather than a table row; a missing key reads as
		// 0 and shows an empty bar.
		Level10InAllCategories.fillAmount = Mathf.Clamp((PlayerPrefs.GetInt("CategoriesProgressAchivement")) / 60f, 0, 1);

		// Needs the SetChannelLogoAndName singleton to be assigned before this screen is enabled;
		// the target comes from row 14.
		Unlock50ChannelLogos.fillAmount = Mathf.Clamp((float)SetChannelLogoAndName.SetChannelLogoAndNameScript.UnlockedLogosList.Count/ ExcelOfAchievements.dataArray[14].Amounts, 0, 1);
	}
	
	/// <summary>
	/// An unset flag becomes 1 (claimable) once its goal is met.
	/// </summary>
	static void MarkMet(string key, bool met) {
		// Because of the HasKey guard, an existing 1 or 2 is never overwritten. A claimed
		// achievement is not reopened, and a claimable one stays claimable even if its statistic
		// later drops.
		if (met && !PlayerPrefs.HasKey(key))
			PlayerPrefs.SetInt(key, 1);
	}

	/// <summary>
	/// Expects one of the case names below. An unknown name still promotes the flags and resets the
	/// slider and button, but leaves the popup closed. The equipment, studio and investment cases
	/// read fields set by OnEnable, so the screen must have been enabled first.
	/// </summary>
	public void SetPopup(string AchievmentName){
		DialoguePopup.action = DialoguePopup.Actions.nothing;
		// The goals counted in the statistics become claimable (flag 1) once their popup finds them met.
		MarkMet("Record100Videoes", DataHandler.TotalMadeTeles >= ExcelOfAchievements.dataArray[0].Amounts);
		MarkMet("Gain1MFans", DataHandler.Fans >= ExcelOfAchievements.dataArray[2].Amounts);
		MarkMet("Buy100FromAgancy", DataHandler.TotalAgencyBought >= ExcelOfAchievements.dataArray[4].Amounts);
		MarkMet("ReachLevel50", DataHandler.Level >= ExcelOfAchievements.dataArray[5].Amounts);
		// Rank is met only at exactly rank 1, not by comparing against a table amount; row 6
		// supplies only this achievement's rewards.
		MarkMet("ReachRank1", DataHandler.MaxReachedRanked == 1);
		MarkMet("Fulfil100Contracts", DataHandler.TotalDoneQuests >= ExcelOfAchievements.dataArray[7].Amounts);
		MarkMet("Click1000Comments", DataHandler.TotalComments >= ExcelOfAchievements.dataArray[8].Amounts);
		MarkMet("Show100Commercial", DataHandler.TotalTakenCommercial >= ExcelOfAchievements.dataArray[10].Amounts);
		// Both are reset before the switch so that state from the previous popup, such as a hidden
		// rank slider or a visible claim button, does not carry over.
		ProgressSlider.gameObject.SetActive(true);
		ClaimButton.SetActive(false);
		// Every case records the name, sets the text, slider, progress label and reward labels,
		// opens the popup, and then shows the claim button only for a flag of exactly 1.
		switch (AchievmentName) {
		case "Record100Videoes":
			AchievmentNameToClaim = "Record100Videoes";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_Record100Videoes"));
			ProgressSlider.value = Mathf.Clamp((float)DataHandler.TotalMadeTeles / ExcelOfAchievements.dataArray[0].Amounts, 0, 1);
			// The displayed count is clamped to 0..Amounts, so 150 of 100 reads "100/100" to match
			// the full slider; adding the char '/' to the string joins it as text.
			ProgressText.text = Mathf.Clamp(DataHandler.TotalMadeTeles, 0, ExcelOfAchievements.dataArray[0].Amounts).ToString() + '/' + ExcelOfAchievements.dataArray[0].Amounts.ToString();
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[0].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[0].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			// A missing key or a value of 2 (already claimed) keeps the button hidden.
			if (PlayerPrefs.HasKey("Record100Videoes") && PlayerPrefs.GetInt("Record100Videoes") == 1){
				ClaimButton.SetActive(true);
			}
			break;
		case "ManageChannelFor2Years":
			AchievmentNameToClaim = "ManageChannelFor2Years";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_ManageChannelFor2Years"));
			// No call in this method writes this flag, so the button appears only when the key
			// already holds 1.
			ProgressSlider.value = Mathf.Clamp((float)DataHandler.time_year / ExcelOfAchievements.dataArray[1].Amounts, 0, 1);
			ProgressText.text = Mathf.Clamp(DataHandler.time_year, 0, ExcelOfAchievements.dataArray[1].Amounts).ToString() + '/' + ExcelOfAchievements.dataArray[1].Amounts.ToString();
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[1].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[1].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			if (PlayerPrefs.HasKey("ManageChannelFor2Years") && PlayerPrefs.GetInt("ManageChannelFor2Years") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		case "Gain1MFans":
			AchievmentNameToClaim = "Gain1MFans";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_Gain1MFans"));
			ProgressSlider.value = Mathf.Clamp((float)DataHandler.Fans / ExcelOfAchievements.dataArray[2].Amounts, 0, 1);
			ProgressText.text = Mathf.Clamp(DataHandler.Fans, 0, ExcelOfAchievements.dataArray[2].Amounts).ToString() + '/' + ExcelOfAchievements.dataArray[2].Amounts.ToString();
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[2].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[2].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			if (PlayerPrefs.HasKey("Gain1MFans") && PlayerPrefs.GetInt("Gain1MFans") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		case "BuyAndUpgradeAllEquipments":
			AchievmentNameToClaim = "BuyAndUpgradeAllEquipments";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_BuyAndUpgradeAllEquipments"));
			// Reuses EquipmentValue from the last OnEnable, so a purchase made while the screen
			// stays open is not reflected here.
			ProgressSlider.value = Mathf.Clamp ((EquipmentValue / (DataHandler.EquipmentItems.Length * 3f)), 0, 1);
			// This label is not clamped, and the target is the float Length * 3. For example, 12
			// items with 7 bought levels print "7/36".
			ProgressText.text = EquipmentValue.ToString() + '/' + (DataHandler.EquipmentItems.Length * 3f).ToString();
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[3].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[3].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			if (PlayerPrefs.HasKey("BuyAndUpgradeAllEquipments") && PlayerPrefs.GetInt("BuyAndUpgradeAllEquipments") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		case "Buy100FromAgancy":
			AchievmentNameToClaim = "Buy100FromAgancy";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_Buy100FromAgancy"));
			ProgressSlider.value = Mathf.Clamp((float)DataHandler.TotalAgencyBought / ExcelOfAchievements.dataArray[4].Amounts, 0, 1);
			ProgressText.text = Mathf.Clamp(DataHandler.TotalAgencyBought, 0, ExcelOfAchievements.dataArray[4].Amounts).ToString() + '/' + ExcelOfAchievements.dataArray[4].Amounts.ToString();
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[4].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[4].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			if (PlayerPrefs.HasKey("Buy100FromAgancy") && PlayerPrefs.GetInt("Buy100FromAgancy") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		case "ReachLevel50":
			AchievmentNameToClaim = "ReachLevel50";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_ReachLevel50"));
			ProgressSlider.value = Mathf.Clamp((float)DataHandler.Level / ExcelOfAchievements.dataArray[5].Amounts, 0, 1);
			// The lower bound here is 1, so a level of 0 still displays as 1.
			ProgressText.text = Mathf.Clamp(DataHandler.Level, 1, ExcelOfAchievements.dataArray[5].Amounts).ToString() + '/' + ExcelOfAchievements.dataArray[5].Amounts.ToString();
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[5].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[5].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			if (PlayerPrefs.HasKey("ReachLevel50") && PlayerPrefs.GetInt("ReachLevel50") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		case "ReachRank1":
			AchievmentNameToClaim = "ReachRank1";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_ReachRank1"));
			// Rank has no slider: it is hidden and the text emptied. The reset before the switch
			// makes the slider visible again for the next achievement.
			ProgressSlider.gameObject.SetActive(false);
			ProgressText.text = string.Empty;
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[6].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[6].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			if (PlayerPrefs.HasKey("ReachRank1") && PlayerPrefs.GetInt("ReachRank1") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		case "Fulfil100Contracts":
			AchievmentNameToClaim = "Fulfil100Contracts";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_Fulfil100Contracts"));
			ProgressSlider.value = Mathf.Clamp((float)DataHandler.TotalDoneQuests / ExcelOfAchievements.dataArray[7].Amounts, 0, 1);
			ProgressText.text = Mathf.Clamp(DataHandler.TotalDoneQuests, 0, ExcelOfAchievements.dataArray[7].Amounts).ToString() + '/' + ExcelOfAchievements.dataArray[7].Amounts.ToString();
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[7].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[7].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			if (PlayerPrefs.HasKey("Fulfil100Contracts") && PlayerPrefs.GetInt("Fulfil100Contracts") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		case "Click1000Comments":
			AchievmentNameToClaim = "Click1000Comments";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_Click1000Comments"));
			ProgressSlider.value = Mathf.Clamp((float)DataHandler.TotalComments / ExcelOfAchievements.dataArray[8].Amounts, 0, 1);
			ProgressText.text = Mathf.Clamp(DataHandler.TotalComments, 0, ExcelOfAchievements.dataArray[8].Amounts).ToString() + '/' + ExcelOfAchievements.dataArray[8].Amounts.ToString();
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[8].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[8].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			if (PlayerPrefs.HasKey("Click1000Comments") && PlayerPrefs.GetInt("Click1000Comments") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		// The case name is Have5Studios5Stars but the flag key is Have5Studios; ClaimAchievment
		// uses the same pairing, so both places must change together.
		case "Have5Studios5Stars":
			AchievmentNameToClaim = "Have5Studios5Stars";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_Have5Studios5Stars"));
			// Uses the studio count stored by OnEnable. For example, 3 studios give 0.6.
			ProgressSlider.value = TempHave5StudiosProgress / 5f;
			// The label is clamped to 1..5, so 0 studios show "1/5" and 7 show "5/5".
			ProgressText.text = Mathf.Clamp(TempHave5StudiosProgress, 1, 5).ToString() +"/5";
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[9].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[9].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			// Logs to the console whether the Have5Studios flag equals 1.
			print(PlayerPrefs.GetInt ("Have5Studios") == 1);
			if (PlayerPrefs.HasKey("Have5Studios") && PlayerPrefs.GetInt("Have5Studios") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		case "Show100Commercial":
			AchievmentNameToClaim = "Show100Commercial";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_Show100Commercial"));
			ProgressSlider.value = Mathf.Clamp((float)DataHandler.TotalTakenCommercial / ExcelOfAchievements.dataArray[10].Amounts, 0, 1);
			ProgressText.text = Mathf.Clamp(DataHandler.TotalTakenCommercial, 0, ExcelOfAchievements.dataArray[10].Amounts).ToString() + '/' + ExcelOfAchievements.dataArray[10].Amounts.ToString();
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[10].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[10].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			if (PlayerPrefs.HasKey("Show100Commercial") && PlayerPrefs.GetInt("Show100Commercial") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		case "Creat10Videos4Stars":
			AchievmentNameToClaim = "Creat10Videos4Stars";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_Creat10Videos4Stars"));
			// Reads Studio.StudioScript, which OnEnable fills in from the inspector reference when
			// it is null.
			ProgressSlider.value = Mathf.Clamp((float)Studio.StudioScript.NumberOf4StarsVideoes / ExcelOfAchievements.dataArray[11].Amounts, 0, 1);
			ProgressText.text = Mathf.Clamp(Studio.StudioScript.NumberOf4StarsVideoes, 0, ExcelOfAchievements.dataArray[11].Amounts).ToString() + '/' + ExcelOfAchievements.dataArray[11].Amounts.ToString();
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[11].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[11].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			if (PlayerPrefs.HasKey("Creat10Videos4Stars") && PlayerPrefs.GetInt("Creat10Videos4Stars") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		case "HaveAllInvestments":
			AchievmentNameToClaim = "HaveAllInvestments";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_HaveAllInvestments"));
			// Reuses InvestmentValue from the last OnEnable; the label below is not clamped.
			ProgressSlider.value = Mathf.Clamp((float)InvestmentValue / DataHandler.InvestmentItems.Length, 0, 1);
			ProgressText.text = InvestmentValue.ToString() + '/' + DataHandler.InvestmentItems.Length.ToString();
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[12].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[12].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			if (PlayerPrefs.HasKey("HaveAllInvestments") && PlayerPrefs.GetInt("HaveAllInvestments") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		case "Level10InAllCategories":
			AchievmentNameToClaim = "Level10InAllCategories";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_Level10InAllCategories"));
			// Reads the pref directly instead of a stored field, so this value is current even
			// without a new enable.
			ProgressSlider.value = Mathf.Clamp((PlayerPrefs.GetInt("CategoriesProgressAchivement")) / 60f, 0, 1);
			// Not clamped, so a count above 60, such as 65, prints "65/60".
			ProgressText.text = PlayerPrefs.GetInt("CategoriesProgressAchivement").ToString()+"/60";
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[13].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[13].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			if (PlayerPrefs.HasKey("Level10InAllCategories") && PlayerPrefs.GetInt("Level10InAllCategories") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		// The case name is Unlock50ChannelLogos but the flag key read below is Buy50ChannelLogos;
		// ClaimAchievment uses the same key.
		case "Unlock50ChannelLogos":
			AchievmentNameToClaim = "Unlock50ChannelLogos";
			LocalizationManager.Instance.SetManualText(AchievmentText, LocalizationManager.Instance.GetExcelText("Achievements_Unlock50ChannelLogos"));
			ProgressSlider.value = Mathf.Clamp((float)SetChannelLogoAndName.SetChannelLogoAndNameScript.UnlockedLogosList.Count/ ExcelOfAchievements.dataArray[14].Amounts, 0, 1);
			ProgressText.text = Mathf.Clamp(SetChannelLogoAndName.SetChannelLogoAndNameScript.UnlockedLogosList.Count, 0, ExcelOfAchievements.dataArray[14].Amounts).ToString() + '/' + ExcelOfAchievements.dataArray[14].Amounts.ToString();
			AchievmentCoinRewardText.text = ExcelOfAchievements.dataArray[14].Coinamount.ToString();
			AchievmentGemRewardText.text = ExcelOfAchievements.dataArray[14].Gemamount.ToString();
			AchievmentPopup.SetActive(true);
			if (PlayerPrefs.HasKey("Buy50ChannelLogos") && PlayerPrefs.GetInt("Buy50ChannelLogos") == 1) {
				ClaimButton.SetActive(true);
			}
			break;
		}
	}
	/// <summary>
	/// Acts on the name stored by the last SetPopup and checks the flag again before paying. After
	/// the first payout the flag is 2, so more clicks on the button, or calls from elsewhere, pay
	/// nothing.
	/// </summary>
	public void ClaimAchievment(){
		switch (AchievmentNameToClaim) {
		
		case "Record100Videoes":
			if (PlayerPrefs.HasKey("Record100Videoes") && PlayerPrefs.GetInt("Record100Videoes") == 1) {
				// Rewards are read from DataHandler.DataHandlerScript's table, while the popup
				// labels come from this class's ExcelOfAchievements field; the shown and paid
				// amounts agree only when both refer to the same data. The XP amount is paid but
				// never shown in the popup.
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [0].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [0].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [0].Xpamount);
				// Written after the rewards are added. The value 2 fails both this check and
				// SetPopup's button check, so the achievement cannot be claimed again.
				PlayerPrefs.SetInt("Record100Videoes", 2);
				// Hidden at once so the open popup no longer offers the claim.
				ClaimButton.SetActive(false);
			}
			break;
		case "ManageChannelFor2Years":
			if (PlayerPrefs.HasKey("ManageChannelFor2Years") && PlayerPrefs.GetInt("ManageChannelFor2Years") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [1].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [1].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [1].Xpamount);
				PlayerPrefs.SetInt("ManageChannelFor2Years", 2);
				ClaimButton.SetActive(false);
			}
			break;
		case "Gain1MFans":
			if (PlayerPrefs.HasKey("Gain1MFans") && PlayerPrefs.GetInt("Gain1MFans") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [2].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [2].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [2].Xpamount);
				PlayerPrefs.SetInt("Gain1MFans", 2);
				ClaimButton.SetActive(false);
			}
			break;
		// Pays from row 3 even though this achievement's progress target is the equipment count
		// times three, not a table amount.
		case "BuyAndUpgradeAllEquipments":
			if (PlayerPrefs.HasKey("BuyAndUpgradeAllEquipments") && PlayerPrefs.GetInt("BuyAndUpgradeAllEquipments") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [3].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [3].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [3].Xpamount);
				PlayerPrefs.SetInt("BuyAndUpgradeAllEquipments", 2);
				ClaimButton.SetActive(false);
			}
			break;
		case "Buy100FromAgancy":
			if (PlayerPrefs.HasKey("Buy100FromAgancy") && PlayerPrefs.GetInt("Buy100FromAgancy") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [4].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [4].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [4].Xpamount);
				PlayerPrefs.SetInt("Buy100FromAgancy", 2);
				ClaimButton.SetActive(false);
			}
			break;
		case "ReachLevel50":
			if (PlayerPrefs.HasKey("ReachLevel50") && PlayerPrefs.GetInt("ReachLevel50") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [5].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [5].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [5].Xpamount);
				PlayerPrefs.SetInt("ReachLevel50", 2);
				ClaimButton.SetActive(false);
			}
			break;
		// Pays from row 6; the flag is set to 1 only when SetPopup finds the best rank equal to 1.
		case "ReachRank1":
			if (PlayerPrefs.HasKey("ReachRank1") && PlayerPrefs.GetInt("ReachRank1") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [6].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [6].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [6].Xpamount);
				PlayerPrefs.SetInt("ReachRank1", 2);
				ClaimButton.SetActive(false);
			}
			break;
		case "Fulfil100Contracts":
			if (PlayerPrefs.HasKey("Fulfil100Contracts") && PlayerPrefs.GetInt("Fulfil100Contracts") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [7].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [7].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [7].Xpamount);
				PlayerPrefs.SetInt("Fulfil100Contracts", 2);
				ClaimButton.SetActive(false);
			}
			break;
		case "Click1000Comments":
			if (PlayerPrefs.HasKey("Click1000Comments") && PlayerPrefs.GetInt("Click1000Comments") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [8].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [8].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [8].Xpamount);
				PlayerPrefs.SetInt("Click1000Comments", 2);
				ClaimButton.SetActive(false);
			}
			break;
		// Checks and writes the Have5Studios key, matching the key SetPopup reads for this case.
		case "Have5Studios5Stars":
			if (PlayerPrefs.HasKey("Have5Studios") && PlayerPrefs.GetInt("Have5Studios") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [9].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [9].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [9].Xpamount);
				PlayerPrefs.SetInt("Have5Studios", 2);
				ClaimButton.SetActive(false);
			}
			break;
		case "Show100Commercial":
			if (PlayerPrefs.HasKey("Show100Commercial") && PlayerPrefs.GetInt("Show100Commercial") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [10].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [10].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [10].Xpamount);
				PlayerPrefs.SetInt("Show100Commercial", 2);
				ClaimButton.SetActive(false);
			}
			break;
		case "Creat10Videos4Stars":
			if (PlayerPrefs.HasKey("Creat10Videos4Stars") && PlayerPrefs.GetInt("Creat10Videos4Stars") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [11].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [11].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [11].Xpamount);
				PlayerPrefs.SetInt("Creat10Videos4Stars", 2);
				ClaimButton.SetActive(false);
			}
			break;
		case "HaveAllInvestments":
			if (PlayerPrefs.HasKey("HaveAllInvestments") && PlayerPrefs.GetInt("HaveAllInvestments") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [12].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [12].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [12].Xpamount);
				PlayerPrefs.SetInt("HaveAllInvestments", 2);
				ClaimButton.SetActive(false);
			}
			break;
		// Pays from row 13, even though progress is measured against a fixed 60 rather than a
		// table amount.
		case "Level10InAllCategories":
			if (PlayerPrefs.HasKey("Level10InAllCategories") && PlayerPrefs.GetInt("Level10InAllCategories") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [13].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [13].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [13].Xpamount);
				PlayerPrefs.SetInt("Level10InAllCategories", 2);
				ClaimButton.SetActive(false);
			}
			break;
		// Checks and writes Buy50ChannelLogos, the same key SetPopup reads for this achievement.
		case "Unlock50ChannelLogos":
			if (PlayerPrefs.HasKey("Buy50ChannelLogos") && PlayerPrefs.GetInt("Buy50ChannelLogos") == 1) {
				DataHandler.AddCoins (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [14].Coinamount, false);
				DataHandler.AddGems (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [14].Gemamount);
				DataHandler.AddXP (DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray [14].Xpamount);
				PlayerPrefs.SetInt("Buy50ChannelLogos", 2);
				ClaimButton.SetActive(false);
			}
			break;
		}
	}
}
