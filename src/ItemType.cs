/*
 * Identifies each kind of item by a fixed integer, grouped in bands: weapons from 0, consumables
 * from 100, Wood through Matches from 300, and Map through Ground from 500.
 */
using UnityEngine;

public enum ItemType {
	//weapon
	Fists = 0,
	PickAxe = 1, 
	Knife = 2,
	Club = 3,
	Axe = 4,
	Sword = 5,
	Spear = 6,
	Pistol = 7,
	Bow = 8,
	Arrow = 9,
	Rifle = 10,
	FishingPole = 11,

	
	//consumables
	Coconut = 100,
	Banana = 101,
	Potatoes = 102,
	Berries = 103,

	
	/// <summary>
	/// These continue the consumable band straight after Berries (104 onward). Every value is
	/// explicit, so adding members elsewhere never shifts these numbers.
	/// </summary>
	HealthPack = 104,
	Fish = 105,
	Meat = 106,
	FriedMeat = 107,
	Chocolate = 108,
	Soda = 109,
	Water = 110,
	Drugs = 111,
	HealPotion = 112,
	

	Wood = 300,
	Stone = 301,
	Iron = 302,
	Flower = 303,
	Bottle = 304,
	Stick = 305,
	Campfire = 306,
	Matches = 307,
	
	Map = 500,
	Daybook = 501,
	Flashlight = 502,
	Sunglasses = 503,
	Sandwatches = 504,
	TownSign = 505,
	Newspaper = 506,
	Radio = 507,
	AntiRadSuit = 508,
	AirTank= 509,
	Portal = 510,
	Cave = 511, 
	Ground = 512
}
