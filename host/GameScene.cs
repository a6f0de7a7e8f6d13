/*
 * Builds the scene by turning each JSON description in Objects into a root GameObject through
 * Engine.Build, then setting the cross-object fields listed in Links by reflection. Program sets
 * Build as Engine.SceneBuilder and calls it with "game" before it runs the first frames. Objects
 * are built one at a time, so a field that points at another root cannot be filled inside its own
 * description. Such fields are left null in the JSON and set afterwards, once every root exists.
 * The roots dictionary, keyed by object name, is the only state the two steps share.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the scene "game" in code, as Unity would load it: one root object per scene object that the
/// scripts look up, with its references pointed at the prefabs it needs. Positions are placeholders:
/// town route points lie below x 400, dungeon points at or above it. The map camera shows 1.25 world units a
/// screen pixel, so the town fits the screen; the character camera one unit a pixel, centred on the battle field.
/// </summary>
public static class GameScene {
	/// <summary>
	/// Under RouteManager the route points form a graph through WayOKPoint, and every link is
	/// listed from both ends: PointShop names WayShop and WayShop names PointShop back, so a new
	/// point must also be added to each neighbour's list. WayDungeonExit at x 500 is the only point
	/// at or above x 400, and it is reached only through PointDungeonExit at 370. The
	/// CameraManager's orthographicSize of 710 is half the visible height, so the view is 1420
	/// world units tall, which at 1.25 units a pixel spans 1136 screen pixels. PlayerManagerMap's
	/// townObj and stageObj are null here and are filled from Links.
	/// </summary>
	static readonly string[] Objects = {
		"""{"name": "GameManager", "components": {"GameManager": {}}}""",
		"""{"name": "UIManager", "components": {"UIManager": {}}}""",
		"""{"name": "DialogManager", "components": {"DialogManager": {"originalDigalog": "@UI/Dialog", "originalNameDigalog": "@UI/NameDialog"}}}""",
		"""{"name": "CameraManager", "components": {"CameraManager": {}, "Camera": {"orthographicSize": 710}}}""",
		"""{"name": "SoundManager", "components": {"SoundManager": {}}}""",
		"""{"name": "SoundBgm", "components": {"SoundBgm": {}}}""",
		"""{"name": "ShackManager", "components": {"ShackManager": {}}}""",
		"""{"name": "FadeMove", "components": {"FadeMove": {}}}""",
		"""
		{"name": "RouteManager", "components": {"RouteManager": {}}, "children": [
			{"name": "PointTitle", "localPosition": [-845, 0, 0], "components": {"RouteObj": {"displayType": "NONE", "WayOKPoint": ["#PointFirst"]}}},
			{"name": "PointFirst", "localPosition": [0, 0, 0], "components": {"RouteObj": {"displayType": "NONE", "WayOKPoint": ["#PointTitle", "#WayCenter1", "#WayCenter2"]}}},
			{"name": "WayCenter1", "localPosition": [-150, 0, 0], "components": {"RouteObj": {"displayType": "NONE", "WayOKPoint": ["#PointFirst", "#WayShop", "#PointCamp"]}}},
			{"name": "WayShop", "localPosition": [-250, -100, 0], "components": {"RouteObj": {"displayType": "NONE", "WayOKPoint": ["#WayCenter1", "#PointShop"]}}},
			{"name": "PointShop", "localPosition": [-330, -150, 0], "components": {"RouteObj": {"displayType": "SHOP", "WayOKPoint": ["#WayShop"]}}},
			{"name": "PointCamp", "localPosition": [-200, 150, 0], "components": {"RouteObj": {"displayType": "CAMP", "WayOKPoint": ["#WayCenter1"]}}},
			{"name": "WayCenter2", "localPosition": [150, 0, 0], "components": {"RouteObj": {"displayType": "NONE", "WayOKPoint": ["#PointFirst", "#PointRank", "#PointQuest", "#WayTutorial"]}}},
			{"name": "PointRank", "localPosition": [150, 150, 0], "components": {"RouteObj": {"displayType": "RANK", "WayOKPoint": ["#WayCenter2"]}}},
			{"name": "PointQuest", "localPosition": [150, -150, 0], "components": {"RouteObj": {"displayType": "QUEST", "WayOKPoint": ["#WayCenter2"]}}},
			{"name": "WayTutorial", "localPosition": [280, 0, 0], "components": {"RouteObj": {"displayType": "NONE", "WayOKPoint": ["#WayCenter2", "#PointTutorial", "#PointDungeonExit"]}}},
			{"name": "PointTutorial", "localPosition": [280, -150, 0], "components": {"RouteObj": {"displayType": "PRIVATE", "WayOKPoint": ["#WayTutorial"]}}},
			{"name": "PointDungeonExit", "localPosition": [370, 0, 0], "components": {"RouteObj": {"displayType": "NONE", "WayOKPoint": ["#WayTutorial", "#WayDungeonExit"]}}},
			{"name": "WayDungeonExit", "localPosition": [500, 0, 0], "components": {"RouteObj": {"displayType": "NONE", "WayOKPoint": ["#PointDungeonExit"]}}}
		]}
		""",
		"""
		{"name": "Town", "children": [
			{"name": "Treasure", "components": {"ViewLabels": {"objs": [{"name": "Badge"}]}}},
			{"name": "Chara", "components": {"ViewLabels": {"objs": [{"name": "Badge"}]}}},
			{"name": "Gacha", "components": {"ViewLabels": {"objs": [{"name": "Badge"}]}}}
		]}
		""",
		"""
		{"name": "Stage", "localPosition": [765, 0, 0], "children": [
			{"name": "Raid", "components": {"ViewLabels": {"objs": [{"name": "Badge"}]}}},
			{"name": "Random", "components": {"ViewLabels": {"objs": [{"name": "Badge"}]}}}
		]}
		""",
		"""{"name": "PlayerManagerMap", "components": {"PlayerManagerMap": {"townObj": null, "stageObj": null}}}""",
		"""
		{"name": "PlayerManager", "components": {"PlayerManager": {"charaCamera": {"name": "CharaCamera", "components": {"Camera": {}}}, "PlayerPoints": ["#Point1", "#Point2", "#Point3"]}}, "children": [
			{"name": "Point1", "localPosition": [-250, 100, 0]},
			{"name": "Point2", "localPosition": [-300, 0, 0]},
			{"name": "Point3", "localPosition": [-250, -100, 0]}
		]}
		""",
		"""{"name": "EnemyManager", "components": {"EnemyManager": {"enemyOriginal": "@Battle/Enemy", "enemyLeaderOriginal": "@Battle/EnemyLeader", "EnemyWeaponOriginal": "@Battle/EnemyWeapon", "EnemyTargetArrow": {"name": "TargetArrow", "active": false, "components": {"tk2dSprite": {}}}, "_weaponTarget": {"name": "WeaponTarget", "localPosition": [-260, 0, 0]}}}}""",
		"""{"name": "BossManager", "components": {"BossManager": {"targetOriginal": "@Battle/BossTarget"}}}""",
		"""{"name": "HitManager", "components": {"HitManager": {"originalHit": "@Battle/Hit"}}}""",
		"""{"name": "EffectManager", "components": {"EffectManager": {}}}""",
		"""{"name": "ItemManager", "components": {"ItemManager": {"itemOriginal": "@Battle/Item", "CoinMovePoint": {"name": "CoinMovePoint", "localPosition": [-250, 500, 0]}, "ItemMovePoint": {"name": "ItemMovePoint", "localPosition": [-150, 500, 0]}}}}""",
		"""{"name": "TreasureBoxManager", "components": {"TreasureBoxManager": {"originalTreasureObj": "@Battle/Treasure", "treasurePath": {"name": "TreasureMove", "components": {"iTweenPath": {"pathName": "TreasureMove", "nodes": [[0, 300, 0], [0, 0, 0]]}}}}}}""",
		"""{"name": "AdsToGiveItemManager", "localPosition": [-250, 300, 0], "components": {"AdsToGiveItemManager": {"HukidashiObject": {"name": "Hukidashi", "active": false}}}}""",
		"""{"name": "TouchEffectController", "components": {"TouchEffectController": {"TouchEffectObjectOriginal": {"name": "TouchEffect", "active": false, "components": {"ParticleSystem": {}}}}}}""",
		"""{"name": "DebugTitle", "components": {"DebugTitle": {}}}""",
	};

	// References between root objects: object, component, field, target root.
	static readonly string[,] Links = {
		{ "PlayerManagerMap", "PlayerManagerMap", "townObj", "Town" },
		{ "PlayerManagerMap", "PlayerManagerMap", "stageObj", "Stage" },
	};

	public static void Build(string sceneName) {
		// Lets Links look roots up by name; a name in Links with no matching root throws
		// KeyNotFoundException at the lookup, and two roots with one name would leave only the
		// later one.
		Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();
		foreach (string json in Objects) {
			GameObject obj = Engine.Build(json);
			roots[obj.name] = obj;
		}
		// Runs only after all roots are built, so a link's target exists wherever it stands in
		// Objects.
		for (int i = 0; i < Links.GetLength(0); i++) {
			// Matches the component by its type's simple Name, not its full name, and takes the
			// first match; if none matches, component is null and the next line throws
			// NullReferenceException.
			Component component = System.Array.Find(roots[Links[i, 0]].GetComponents<Component>(), c => c.GetType().Name == Links[i, 1]);
			// Searches public and non-public instance fields, so private fields can be set, but a
			// private field declared only on a base class is not found.
			FieldInfo field = component.GetType().GetField(Links[i, 2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			GameObject target = roots[Links[i, 3]];
			// A GameObject field gets the target root itself; a field of any other type gets the
			// target's component of that type, which is null if the target has none.
			field.SetValue(component, field.FieldType == typeof(GameObject) ? (object)target : target.GetComponent(field.FieldType));
		}
	}
}
