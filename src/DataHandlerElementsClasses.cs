/*
 * Holds the data for purchasable animation elements. A shared base stores index, name, level,
 * category, price, sprite, ownership and rarity, and subclasses for actions, backgrounds, stars
 * and tools reuse its constructor. Only the action subclass adds data: an animator integer, its
 * audio entry and a clip. The other three add nothing beyond their type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionElement:AnimationElement
{
	/// <summary>
	/// Value fed to the animator's "Animation State" integer when this action plays in a frame.
	/// </summary>
	public int ActionInteger;
	public DataHandler.AnimationActionAudio_struct ActionAudio;

	public AnimationClip AnimClip;


	/// <summary>
	/// Passes the shared fields to the base constructor, then stores the three action-only values.
	/// </summary>
	public ActionElement(int ElementIndex, string ElementName, int RequiredLevel, Category.CategoryName Category, int Price, string PriceCurrency, Sprite ElementSprite, 
		int ActionInteger, DataHandler.AnimationActionAudio_struct ActionAudio, 
		AnimationClip AnimClip,
		bool IsBought, ChancyPack.RarityTypes RarityType):base(ElementIndex, ElementName, RequiredLevel, Category, Price, PriceCurrency, ElementSprite, IsBought, RarityType)
	{
		this.ActionInteger = ActionInteger;
		this.ActionAudio = ActionAudio;

		this.AnimClip = AnimClip;

	}
}

public class AnimationElement
{
	public int RequiredLevel;
	public Category.CategoryName ElementCategory;
	public int Price;
	public string PriceCurrency;
	public Sprite ElementSprite;
	public bool IsBought;
    public int ElementIndex;
    public string ElementName;
	public ChancyPack.RarityTypes	RarityType;
	/// <summary>
	/// Not set by any constructor; starts false on every new element.
	/// </summary>
	public bool IsRecentlyUnlocked = false;


	public AnimationElement(int ElementIndex, string ElementName, int RequiredLevel, Category.CategoryName Category, int Price, string PriceCurrency, Sprite ElementSprite, bool IsBought, ChancyPack.RarityTypes RarityType)
	{
        this.ElementIndex = ElementIndex;
        this.ElementName = ElementName;
		this.RequiredLevel = RequiredLevel;
		this.ElementCategory = Category;
		this.Price = Price;
		this.PriceCurrency = PriceCurrency;
		this.ElementSprite = ElementSprite;
		this.IsBought = IsBought;
		this.RarityType = RarityType;
	}
	
	/// <summary>
	/// Maps a rarity name to its enum value by exact, case-sensitive match. Any other text,
	/// including null, falls through to Rare, so "common" yields Rare rather than Common.
	/// </summary>
	public static ChancyPack.RarityTypes FindRarityType(string rarity)
	{
		switch (rarity)
		{
			case "Common":
				return ChancyPack.RarityTypes.Common;
			case "Legendary":
				return ChancyPack.RarityTypes.Legendary;
			case "Rare":
				return ChancyPack.RarityTypes.Rare;
		}
		return ChancyPack.RarityTypes.Rare;
	}
}


public class BackGroundElement : AnimationElement
{
	/// <summary>
	/// Adds no fields; the constructor forwards every argument unchanged to the base.
	/// </summary>
	public BackGroundElement(int ElementIndex, string ElementName, int RequiredLevel, Category.CategoryName Category, int Price, string PriceCurrency, Sprite ElementSprite, bool IsBought, ChancyPack.RarityTypes RarityType):base(ElementIndex, ElementName, RequiredLevel, Category, Price, PriceCurrency, ElementSprite, IsBought, RarityType)
	{
	}
}

public class StarElement : AnimationElement
{
	public StarElement(int ElementIndex, string ElementName, int RequiredLevel, Category.CategoryName Category, int Price, string PriceCurrency, Sprite ElementSprite, bool IsBought, ChancyPack.RarityTypes RarityType):base(ElementIndex, ElementName, RequiredLevel, Category, Price, PriceCurrency, ElementSprite, IsBought, RarityType)
	{
	}
}

public class ToolElement : AnimationElement
{
	public ToolElement(int ElementIndex, string ElementName, int RequiredLevel, Category.CategoryName Category, int Price, string PriceCurrency, Sprite ElementSprite, bool IsBought, ChancyPack.RarityTypes RarityType):base(ElementIndex, ElementName, RequiredLevel, Category, Price, PriceCurrency, ElementSprite, IsBought, RarityType)
	{
	}
}
