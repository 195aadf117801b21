// The host's scenes, built as plain objects when the engine loads index 0 (level select) or 1
// (tower), with the scripts' public fields wired as a scene would wire them.
using UnityEngine;

public static class Scenes
{
	public static void Build(int index)
	{
		GameObject kamera = Make("kamera", null, 0, 0, true, 0, 0, "MainCamera");
		kamera.transform.localPosition = new Vector3(0, 0, -10);
		kamera.AddComponent<Camera>();
		if (index == 0)
		{
			for (int n = 1; n <= 6; n++)
			{
				Make("level" + n, null, 0, -3 + 3 * (n - 1), true, 2, 1, "level" + n);
			}
			kamera.AddComponent<clickmenu>().kamera = kamera;
			return;
		}
		click game = kamera.AddComponent<click>();
		game.kamera = kamera;
		game.drakobject = Make("drakobject", null, 0, 0, true);
		game.patro1 = Make("patro1", game.drakobject, 0, -1, false);
		game.patro2 = Make("patro2", game.drakobject, 0, -1, false);
		game.strecha1 = Make("strecha1", game.drakobject, 0, -1, false);
		game.strecha2 = Make("strecha2", game.drakobject, 0, -1, false);
		game.bg1 = Make("bg1", null, 0, 0, false);
		game.bg2 = Make("bg2", null, 0, 0, false);
		game.pts1 = Piece("pts1");
		game.pts2 = Piece("pts2");
		game.sts1 = Piece("sts1");
		game.sts2 = Piece("sts2");
		game.pauseButton = Make("pauseButton", kamera, 2.4f, 4.4f, true, 1.5f, 1, "pause");
		game.pause = Make("pause", kamera, 0, 1, false);
		game.restart = Make("restart", kamera, -1, 1, false, 1.5f, 1, "restart");
		game.menu = Make("menu", kamera, 1, 1, false, 1.5f, 1, "menu");
		game.failed = Make("failed", kamera, 0, 0, false);
		Make("restart", game.failed, 0, -1, true, 1.5f, 1, "restart");
		game.win = Make("win", kamera, 0, 0, false);
		Make("menu", game.win, 0, -1, true, 1.5f, 1, "menu");
		game.L = Make("L", game.win, -1, 2, false);
		game.C = Make("C", game.win, 0, 2, false);
		game.R = Make("R", game.win, 1, 2, false);
		// Its top at -3.9, so piece k rests at -3.35 + 1.1 (k - 1), just above its fail band.
		Make("ground", null, 0, -4.45f, true, 6, 1.1f);
	}

	// A piece that a drop copies: a 1.5 x 1.1 box that falls and reports its place.
	static GameObject Piece(string name)
	{
		GameObject piece = Make(name, null, 0, 0, false, 1.5f, 1.1f);
		piece.AddComponent<Rigidbody2D>();
		piece.AddComponent<floorPos>();
		return piece;
	}

	static GameObject Make(string name, GameObject parent, float x, float y, bool shown, float width = 0, float height = 0, string tag = "Untagged")
	{
		GameObject made = new GameObject(name);
		made.tag = tag;
		made.transform.parent = parent?.transform;
		made.transform.localPosition = new Vector3(x, y, 0);
		made.SetActive(shown);
		if (width > 0)
		{
			made.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		}
		return made;
	}
}
