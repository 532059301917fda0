using Soomla;
using Soomla.Store;
using UnityEngine;

namespace Soomla.Store.Example
{
	/// <summary>
	/// The catalogue Soomla reads when the store starts: 44 characters sold for real money, with no
	/// virtual currency, packs or categories.
	/// </summary>
	public class CharacterAssets : IStoreAssets {
		/// <summary>
		/// Soomla compares this number with the one it saved. Raise it whenever the goods change so
		/// the saved asset data is replaced.
		/// </summary>
		public int GetVersion() {
			return 1;
		}
		
		/// <summary>
		/// Empty, because characters are priced in real money only. No currency or currency packs
		/// exist, and the same holds for categories below.
		/// </summary>
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{};
		}
		
		/// <summary>
		/// A good is known to the store only if it appears here. The list holds all 44 declared
		/// goods once each, so a new character needs both a field and an entry here. Each call
		/// builds a new array, but the good instances are the same static objects every time.
		/// </summary>
		public VirtualGood[] GetGoods() {
			return new VirtualGood[] {BABYMONKEY, BABYPANDA, BLACKCAT, BROWNRABBIT, CAMEL, CUTEPENGUIN, DEER,
				DOG, FOX, FROG, GREENPARROT, HORSE, JAGUAR, LEOPARD, LION, LUCYCAT, MEERKAT, MONKEY, MOUSE,
				MRSNOW, PIG, RABBIT, SHEEP, SNOWBEAR, SNOWMONKEY, SQUIRREL, SWEETPENGUIN, TIGER, UNICORN, WHITETIGER, YAK, YELLOWPARROT, YETI, ZEBRA,
				FEDDEC, HUSKY, WOLF, RHINO, TOADISH, BROWNBEAR, COW, GIRAFFE, OWL, SKUNK};
		}
		
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{};
		}
		
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{};
		}
		
		/** Static Final Members **/
		
		public const string babyMonkey 		= "com.elvaren.stickyjump.babymonkey";
		/// <summary>
		/// These are market product ids. Each must equal a product id set up in the app store.
		/// Changing one after release cuts it off from earlier purchases of that product.
		/// </summary>
		public const string babyPanda  		= "com.elvaren.stickyjump.babypanda";
		public const string blackCat 		= "com.elvaren.stickyjump.blackcat";
		public const string brownRabbit 	= "com.elvaren.stickyjump.brownrabbit";
		public const string camel  			= "com.elvaren.stickyjump.camel";
		public const string cutePenguin 	= "com.elvaren.stickyjump.cutepenguin";
		public const string deer			= "com.elvaren.stickyjump.deer";
		public const string dog 			= "com.elvaren.stickyjump.dog";
		public const string fox 			= "com.elvaren.stickyjump.fox";
		public const string frog 			= "com.elvaren.stickyjump.frog";
		public const string greenParrot		= "com.elvaren.stickyjump.greenparrot";
		public const string horse 			= "com.elvaren.stickyjump.horse";
		public const string jaguar 			= "com.elvaren.stickyjump.jaguar";
		public const string leopard 		= "com.elvaren.stickyjump.leopard";
		public const string lion 			= "com.elvaren.stickyjump.lion";
		public const string lucyCat 		= "com.elvaren.stickyjump.lucycat";
		public const string meerkat 		= "com.elvaren.stickyjump.meerkat";
		public const string monkey 			= "com.elvaren.stickyjump.monkey";
		public const string mouse 			= "com.elvaren.stickyjump.mouse";
		public const string mrSnow 			= "com.elvaren.stickyjump.mrsnow";
		public const string pig 			= "com.elvaren.stickyjump.pig";
		public const string rabbit 			= "com.elvaren.stickyjump.rabbit";
		public const string sheep 			= "com.elvaren.stickyjump.sheep";
		public const string snowBear 		= "com.elvaren.stickyjump.snowbear";		
		public const string snowMonkey 		= "com.elvaren.stickyjump.snowmonkey";
		public const string squirrel 		= "com.elvaren.stickyjump.squirrel";
		public const string sweetPenguin 	= "com.elvaren.stickyjump.sweetpenguin";
		public const string tiger 			= "com.elvaren.stickyjump.tiger";
		public const string unicorn 		= "com.elvaren.stickyjump.unicorn";
		public const string whiteTiger 		= "com.elvaren.stickyjump.whitetiger";
		public const string yak				= "com.elvaren.stickyjump.yak";
		public const string yellowParrot 	= "com.elvaren.stickyjump.yellowparrot";
		public const string yeti			= "com.elvaren.stickyjump.yeti";
		public const string zebra 			= "com.elvaren.stickyjump.zebra";
		public const string feddec 			= "com.elvaren.stickyjump.feddec";
		public const string husky 			= "com.elvaren.stickyjump.husky";
		public const string rhino 			= "com.elvaren.stickyjump.rhino";
		public const string toadish			= "com.elvaren.stickyjump.toadish";
		public const string wolf 			= "com.elvaren.stickyjump.wolf";
		public const string brownbear		= "com.elvaren.stickyjump.brownbear";
		public const string cow 			= "com.elvaren.stickyjump.cow";
		public const string giraffe			= "com.elvaren.stickyjump.giraffe";
		public const string owl		 		= "com.elvaren.stickyjump.owl";
		public const string skunk			= "com.elvaren.stickyjump.skunk";
		
		/** Virtual Goods **/

		public static VirtualGood BROWNBEAR = new LifetimeVG(
			"brown bear", 							// name
			"single character",   					// description
			"brownbear_item_id",      				// item id
			new PurchaseWithMarket (brownbear, 0.99)  	// the way this virtual item is purchased
			);
		
		/// <summary>
		/// Every character follows this pattern: display name, description, Soomla item id, and a
		/// market purchase by product id. The item id keys the balance, so it must stay unique and
		/// unchanged; it is separate from the product id. 0.99 is the locally recorded price, while
		/// the amount charged comes from the store listing for that product id. The goods are
		/// static fields built on first use of the class. The strings they use are compile-time
		/// constants, so declaration order does not matter.
		/// </summary>
		public static VirtualGood COW = new LifetimeVG(
			"cow", 									// name
			"single character",   					// description
			"cow_item_id",      					// item id
			new PurchaseWithMarket (cow, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood GIRAFFE = new LifetimeVG(
			"giraffe", 								// name
			"single character",   					// description
			"giraffe_item_id",      				// item id
			new PurchaseWithMarket (giraffe, 0.99)  // the way this virtual item is purchased
			);
		
		public static VirtualGood OWL = new LifetimeVG(
			"owl", 									// name
			"single character",   					// description
			"owl_item_id",      					// item id
			new PurchaseWithMarket (owl, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood SKUNK = new LifetimeVG(
			"skunk", 								// name
			"single character",   					// description
			"skunk_item_id",      					// item id
			new PurchaseWithMarket (skunk, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood BABYMONKEY = new LifetimeVG(
			"baby monkey", 							// name
			"single character",   					// description
			"babymonkey_item_id",      				// item id
			new PurchaseWithMarket (babyMonkey, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood BABYPANDA = new LifetimeVG(
			"baby panda", 							// name
			"single character",   					// description
			"babypanda_item_id",      				// item id
			new PurchaseWithMarket (babyPanda, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood BLACKCAT = new LifetimeVG(
			"black cat", 							// name
			"single character",   					// description
			"blackcat_item_id",      					// item id
			new PurchaseWithMarket (blackCat, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood BROWNRABBIT = new LifetimeVG(
			"brown rabbit", 							// name
			"single character",   					// description
			"brownrabbit_item_id",      				// item id
			new PurchaseWithMarket (brownRabbit, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood CAMEL = new LifetimeVG(
			"camel", 							// name
			"single character",   					// description
			"camel_item_id",      					// item id
			new PurchaseWithMarket (camel, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood CUTEPENGUIN = new LifetimeVG(
			"cute penguin", 							// name
			"single character",   					// description
			"cutepenguin_item_id",      					// item id
			new PurchaseWithMarket (cutePenguin, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood DEER = new LifetimeVG(
			"deer", 							// name
			"single character",   					// description
			"deer_item_id",      					// item id
			new PurchaseWithMarket (deer, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood DOG = new LifetimeVG(
			"dog", 							// name
			"single character",   					// description
			"dog_item_id",      					// item id
			new PurchaseWithMarket (dog, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood FOX = new LifetimeVG(
			"fox", 							// name
			"single character",   					// description
			"fox_item_id",      					// item id
			new PurchaseWithMarket (fox, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood FROG = new LifetimeVG(
			"frog", 							// name
			"single character",   					// description
			"frog_item_id",      					// item id
			new PurchaseWithMarket (frog, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood GREENPARROT = new LifetimeVG(
			"green parrot", 							// name
			"single character",   					// description
			"greenparrot_item_id",      					// item id
			new PurchaseWithMarket (greenParrot, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood HORSE = new LifetimeVG(
			"horse", 							// name
			"single character",   					// description
			"horse_item_id",      					// item id
			new PurchaseWithMarket (horse, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood JAGUAR = new LifetimeVG(
			"jaguar", 							// name
			"single character",   					// description
			"jaguar_item_id",      					// item id
			new PurchaseWithMarket (jaguar, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood LEOPARD = new LifetimeVG(
			"leopard", 							// name
			"single character",   					// description
			"leopard_item_id",      					// item id
			new PurchaseWithMarket (leopard, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood LION = new LifetimeVG(
			"lion", 							// name
			"single character",   					// description
			"lion_item_id",      					// item id
			new PurchaseWithMarket (lion, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood LUCYCAT = new LifetimeVG(
			"lucy cat", 							// name
			"single character",   					// description
			"lucycat_item_id",      					// item id
			new PurchaseWithMarket (lucyCat, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood MEERKAT = new LifetimeVG(
			"meerkat", 							// name
			"single character",   					// description
			"meerkat_item_id",      					// item id
			new PurchaseWithMarket (meerkat, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood MONKEY = new LifetimeVG(
			"monkey", 							// name
			"single character",   					// description
			"monkey_item_id",      					// item id
			new PurchaseWithMarket (monkey, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood MOUSE = new LifetimeVG(
			"mouse", 							// name
			"single character",   					// description
			"mouse_item_id",      					// item id
			new PurchaseWithMarket (mouse, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood MRSNOW = new LifetimeVG(
			"mr. snow", 							// name
			"single character",   					// description
			"mrsnow_item_id",      					// item id
			new PurchaseWithMarket (mrSnow, 0.99)  	// the way this virtual item is purchased
			);
		
		/// <summary>
		/// The display name "piggy bank" need not match the ids. Only the ids link purchases.
		/// </summary>
		public static VirtualGood PIG = new LifetimeVG(
			"piggy bank", 							// name
			"single character",   					// description
			"pig_item_id",      					// item id
			new PurchaseWithMarket (pig, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood RABBIT = new LifetimeVG(
			"rabbit", 							// name
			"single character",   					// description
			"rabbit_item_id",      					// item id
			new PurchaseWithMarket (rabbit, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood SHEEP = new LifetimeVG(
			"sheep", 							// name
			"single character",   					// description
			"sheep_item_id",      					// item id
			new PurchaseWithMarket (sheep, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood SNOWBEAR = new LifetimeVG(
			"snow bear", 							// name
			"single character",   					// description
			"snowbear_item_id",      					// item id
			new PurchaseWithMarket (snowBear, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood SNOWMONKEY = new LifetimeVG(
			"snow monkey", 							// name
			"single character",   					// description
			"snowmonkey_item_id",      					// item id
			new PurchaseWithMarket (snowMonkey, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood SQUIRREL = new LifetimeVG(
			"squirrel", 							// name
			"single character",   					// description
			"squirrel_item_id",      					// item id
			new PurchaseWithMarket (squirrel, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood SWEETPENGUIN = new LifetimeVG(
			"sweet penguin", 							// name
			"single character",   					// description
			"sweetpenguin_item_id",      					// item id
			new PurchaseWithMarket (sweetPenguin, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood TIGER = new LifetimeVG(
			"tiger", 							// name
			"single character",   					// description
			"tiger_item_id",      					// item id
			new PurchaseWithMarket (tiger, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood UNICORN = new LifetimeVG(
			"unicorn", 							// name
			"single character",   					// description
			"unicorn_item_id",      					// item id
			new PurchaseWithMarket (unicorn, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood WHITETIGER = new LifetimeVG(
			"white tiger", 							// name
			"single character",   					// description
			"whitetiger_item_id",      					// item id
			new PurchaseWithMarket (whiteTiger, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood YAK = new LifetimeVG(
			"yak", 							// name
			"single character",   					// description
			"yak_item_id",      					// item id
			new PurchaseWithMarket (yak, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood YELLOWPARROT = new LifetimeVG(
			"yellow parrot", 							// name
			"single character",   					// description
			"yellowparrot_item_id",      					// item id
			new PurchaseWithMarket (yellowParrot, 0.99)  	// the way this virtual item is purchased
			);
		
		/// <summary>
		/// This is the only SingleUseVG here; every other character is a LifetimeVG. Code that
		/// treats all characters alike must allow for this one.
		/// </summary>
		public static VirtualGood YETI = new SingleUseVG(
			"yeti", 							// name
			"single character",   					// description
			"yeti_item_id",      					// item id
			new PurchaseWithMarket (yeti, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood ZEBRA = new LifetimeVG(
			"zebra", 							// name
			"single character",   					// description
			"zebra_item_id",      					// item id
			new PurchaseWithMarket (zebra, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood FEDDEC = new LifetimeVG(
			"feddec fox", 							// name
			"single character",   					// description
			"feddec_item_id",      					// item id
			new PurchaseWithMarket (feddec, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood HUSKY = new LifetimeVG(
			"husky dog", 							// name
			"single character",   					// description
			"husky_item_id",      					// item id
			new PurchaseWithMarket (husky, 0.99)  	// the way this virtual item is purchased
			);

		public static VirtualGood RHINO = new LifetimeVG(
			"rhino", 							// name
			"single character",   					// description
			"rhino_item_id",      					// item id
			new PurchaseWithMarket (rhino, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood TOADISH = new LifetimeVG(
			"toadish", 							// name
			"single character",   					// description
			"toadish_item_id",      					// item id
			new PurchaseWithMarket (toadish, 0.99)  	// the way this virtual item is purchased
			);
		
		public static VirtualGood WOLF = new LifetimeVG(
			"wolf", 							// name
			"single character",   					// description
			"wolf_item_id",      					// item id
			new PurchaseWithMarket (wolf, 0.99)  	// the way this virtual item is purchased
			);
	}
}
