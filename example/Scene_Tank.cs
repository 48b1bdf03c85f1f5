// Scene parts for the tank, its loadout, the hero on foot, target lock and pickups.
using UnityEngine;

public static partial class Scenes
{
    public static GameObject LockButton, LockMarker, Cart;

    public static void TankParts()
    {
        // The main camera follows the active hero; its minimap and frog-race views are viewport cameras.
        var cam = Cam.GetComponent<MainCamera>();
        cam.MC_Num = 1;
        Add<UIViewport>(cam.Map_Camera);
        Add<UIViewport>(cam.FrogRace_Camera);

        // The HUD's lock button and the marker on the locked enemy.
        LockButton = Obj("Button_Lock", Hud, typeof(UIButton), typeof(UI_fire_Lock));
        LockMarker = Obj("Lock_tip", null, typeof(SpriteRenderer), typeof(Lock_tip));

        // Gear 7: the sub gun's pair of drones and the computer's shield.
        var zb = Tank.GetComponent<ZB_All>();
        zb.Player_fupao7_1 = Drone(0);
        zb.Player_fupao7_2 = Drone(1);
        zb.Player_Cpu7 = Obj("Player_Cpu7", null, typeof(ZB_Player_Cpu7));
        GameObject hood = zb.Player_Cpu7.GetComponent<ZB_Player_Cpu7>().AT_all;
        hood.tag = "Player_AThood";
        Add<CircleCollider2D>(hood).isTrigger = true;
        hood.GetComponent<CircleCollider2D>().radius = 1.2f;
        Add<ZB_Player_Cpu7_obj>(hood);

        // The towed cart of quest 00006, hooked behind the tank.
        var dian = Obj("Player_TowDian", Tank);
        dian.transform.localPosition = new Vector3(0, -1.5f, 0);
        Cart = Obj("Tow_101", null, typeof(Rigidbody2D), typeof(Player_Tow));
        var tow = Cart.GetComponent<Player_Tow>();
        tow.Num = 101; tow.Player_TowDian = dian;
        tow.Box = Add<CircleCollider2D>(Cart);
    }

    static GameObject Drone(int num)
    {
        var d = Obj("Player_fupao7_" + num, null, typeof(ZB_Player_fupao7)).GetComponent<ZB_Player_fupao7>();
        d.Num = num;
        d.Bullet_obj = Tank.GetComponent<Player>().Bullet_Fupao;
        d.Hitdian.transform.SetParent(d.Paotai_rot.transform, false);
        return d.gameObject;
    }

    // A body that turns shells back (tag Reflex).
    public static GameObject Reflector(Vector3 at)
    {
        var r = Obj("Reflex_wall", null, typeof(CircleCollider2D));
        r.tag = "Reflex";
        r.GetComponent<CircleCollider2D>().isTrigger = true;
        r.transform.position = at;
        return r;
    }

    // Pickups lying in the field.
    public static GameObject Buff(string user, int value, string tag, Vector3 at)
    {
        var b = Obj("Buff_obj", null, typeof(CircleCollider2D), typeof(Buff_obj));
        b.tag = tag;
        b.GetComponent<CircleCollider2D>().isTrigger = true;
        var f = b.GetComponent<Buff_obj>();
        f.User_Name = user; f.Value = value; f.All_obj = b;
        b.transform.position = at;
        return b;
    }

    public static GameObject ItemBox(Vector3 at)
    {
        var b = Obj("Items_GetBox", null, typeof(CircleCollider2D), typeof(Items_GetBox));
        b.GetComponent<CircleCollider2D>().isTrigger = true;
        b.GetComponent<Items_GetBox>().Num = 1;
        b.transform.position = at;
        return b;
    }

    public static GameObject HiddenBox(int slot, int item, Vector3 at)
    {
        var b = Obj("Items_Hide_GetBox", null, typeof(CircleCollider2D), typeof(Items_Hide_GetBox));
        var f = b.GetComponent<Items_Hide_GetBox>();
        f.This_Num = slot; f.Items_Num = item;
        b.transform.position = at;
        return b;
    }
}
