/*
 * Pages a five-page strip left and right. Globe.list_currentIndex holds the current page. Each
 * button moves it one step within 0 to list_count - 1, lights the matching dot, and tweens all
 * five sprites 1800 units along x. Their x positions are stored on the Player singleton and
 * carried between calls. After 0.19 s, OnInitAction replays each tween in reverse with from and to
 * both set to the stored x, so the sprites rest exactly there.
 */
using UnityEngine;

public class HuanYe : MonoBehaviour {

	/// <summary>
	/// Each sprite shifts 1800 units per page turn. Its x comes from player_TwwePos1 to 5, and y is
	/// fixed at -387.
	/// </summary>
	public TweenPosition sprite1;
	public TweenPosition sprite2;
	public TweenPosition sprite3;
	public TweenPosition sprite4;
	public TweenPosition sprite5;

	/// <summary>
	/// map_dian2 marks the current page and map_dian1 marks every other page.
	/// </summary>
	public UISprite dian1;
	public UISprite dian2;
	public UISprite dian3;
	public UISprite dian4;
	public UISprite dian5;

    //向右滑动
    public void OnYouButton()
    {
		// Going right lowers the index. On page 0 the method returns before changing any dot or
		// tween.
		if(Globe.list_currentIndex > 0)
		{
			Globe.list_currentIndex--;
		}
		else
		{
			return;
		}




		// An index outside 0 to 4 matches no case, so the dots stay as they were while the sprites
		// still move.
		switch(Globe.list_currentIndex)
		{
		case 0:

			dian1.spriteName = "map_dian2";
			dian2.spriteName = "map_dian1";
			dian3.spriteName = "map_dian1";
			dian4.spriteName = "map_dian1";
			dian5.spriteName = "map_dian1";

			break;
			
		case 1:
			dian1.spriteName = "map_dian1";
			dian2.spriteName = "map_dian2";
			dian3.spriteName = "map_dian1";
			dian4.spriteName = "map_dian1";
			dian5.spriteName = "map_dian1";

			break;
			
		case 2:

			dian1.spriteName = "map_dian1";
			dian2.spriteName = "map_dian1";
			dian3.spriteName = "map_dian2";
			dian4.spriteName = "map_dian1";
			dian5.spriteName = "map_dian1";
			
			break;
			
		case 3:

			dian1.spriteName = "map_dian1";
			dian2.spriteName = "map_dian1";
			dian3.spriteName = "map_dian1";
			dian4.spriteName = "map_dian2";
			dian5.spriteName = "map_dian1";
			
			break;
			
		case 4:
			
			dian1.spriteName = "map_dian1";
			dian2.spriteName = "map_dian1";
			dian3.spriteName = "map_dian1";
			dian4.spriteName = "map_dian1";
			dian5.spriteName = "map_dian2";
			
			break;
		}


		print("右 id "+Globe.list_currentIndex);
		Player player = Player.GetInstance();
		float from_x = player.player_TwwePos1;
		// The stored x is updated before the tween plays, so it already holds the target. For
		// example, 0 becomes 1800 and the tween runs from 0 to 1800 over 0.2 s.
		player.player_TwwePos1 += 1800f;
		float to_x = player.player_TwwePos1;
	
		sprite1.from = new Vector3(from_x,-387f,0);
		// from has z 0 and to has z 1, so z also changes during the tween.
		sprite1.to = new Vector3(to_x,-387f,1f);
		sprite1.duration = 0.2f;
		sprite1.PlayForward();

		
		float from_x2 = player.player_TwwePos2;
		player.player_TwwePos2 += 1800f;
		float to_x2 = player.player_TwwePos2;
		
		sprite2.from = new Vector3(from_x2,-387f,0);
		sprite2.to = new Vector3(to_x2,-387f,1f);
		sprite2.duration = 0.2f;
		sprite2.PlayForward();

		
		float from_x3 = player.player_TwwePos3;
		player.player_TwwePos3 += 1800f;
		float to_x3 = player.player_TwwePos3;
		
		sprite3.from = new Vector3(from_x3,-387f,0);
		sprite3.to = new Vector3(to_x3,-387f,1f);
		sprite3.duration = 0.2f;
		sprite3.PlayForward();

		
		float from_x4 = player.player_TwwePos4;
		player.player_TwwePos4 += 1800f;
		float to_x4 = player.player_TwwePos4;
		
		sprite4.from = new Vector3(from_x4,-387f,0);
		sprite4.to = new Vector3(to_x4,-387f,1f);
		sprite4.duration = 0.2f;
		sprite4.PlayForward();
		
		float from_x5 = player.player_TwwePos5;
		player.player_TwwePos5 += 1800f;
		float to_x5 = player.player_TwwePos5;
		
		sprite5.from = new Vector3(from_x5,-387f,0);
		sprite5.to = new Vector3(to_x5,-387f,1f);
		sprite5.duration = 0.2f;
		sprite5.PlayForward();

		// 0.19 s is just under the 0.2 s tween, so OnInitAction runs as the slide ends. It is
		// called by its name string.
		Invoke("OnInitAction",0.19f);

		

    }

    //向左滑动
    public void OnZhouButton()
    {
		// The last page is list_count - 1, the fifth, which is the last dot case.
		if(Globe.list_currentIndex < Globe.list_count - 1)
		{
			Globe.list_currentIndex++;
		}
		else
		{
			return;
		}

		// This is the same dot table as OnYouButton; only the direction of the index step differs.
		switch(Globe.list_currentIndex)
		{
		case 0:
			
			dian1.spriteName = "map_dian2";
			dian2.spriteName = "map_dian1";
			dian3.spriteName = "map_dian1";
			dian4.spriteName = "map_dian1";
			dian5.spriteName = "map_dian1";
			
			break;
			
		case 1:
			dian1.spriteName = "map_dian1";
			dian2.spriteName = "map_dian2";
			dian3.spriteName = "map_dian1";
			dian4.spriteName = "map_dian1";
			dian5.spriteName = "map_dian1";
			
			break;
			
		case 2:
			
			dian1.spriteName = "map_dian1";
			dian2.spriteName = "map_dian1";
			dian3.spriteName = "map_dian2";
			dian4.spriteName = "map_dian1";
			dian5.spriteName = "map_dian1";
			
			break;
			
		case 3:
			
			dian1.spriteName = "map_dian1";
			dian2.spriteName = "map_dian1";
			dian3.spriteName = "map_dian1";
			dian4.spriteName = "map_dian2";
			dian5.spriteName = "map_dian1";
			
			break;
			
		case 4:
			
			dian1.spriteName = "map_dian1";
			dian2.spriteName = "map_dian1";
			dian3.spriteName = "map_dian1";
			dian4.spriteName = "map_dian1";
			dian5.spriteName = "map_dian2";
			
			break;
		}


		print("左 id "+Globe.list_currentIndex);
		Player player = Player.GetInstance();
		float from_x = player.player_TwwePos1;
		// Going left subtracts 1800; for example, 0 becomes -1800.
		player.player_TwwePos1 -= 1800f;
		float to_x = player.player_TwwePos1;
		
		sprite1.from = new Vector3(from_x,-387f,0);
		sprite1.to = new Vector3(to_x,-387f,1f);
		sprite1.duration = 0.2f;
		sprite1.PlayForward();
		
		
		float from_x2 = player.player_TwwePos2;
		player.player_TwwePos2 -= 1800f;
		float to_x2 = player.player_TwwePos2;
		
		sprite2.from = new Vector3(from_x2,-387f,0);
		sprite2.to = new Vector3(to_x2,-387f,1f);
		sprite2.duration = 0.2f;
		sprite2.PlayForward();
		
		
		float from_x3 = player.player_TwwePos3;
		player.player_TwwePos3 -= 1800f;
		float to_x3 = player.player_TwwePos3;
		
		sprite3.from = new Vector3(from_x3,-387f,0);
		sprite3.to = new Vector3(to_x3,-387f,1f);
		sprite3.duration = 0.2f;
		sprite3.PlayForward();
		
		
		float from_x4 = player.player_TwwePos4;
		player.player_TwwePos4 -= 1800f;
		float to_x4 = player.player_TwwePos4;
		
		sprite4.from = new Vector3(from_x4,-387f,0);
		sprite4.to = new Vector3(to_x4,-387f,1f);
		sprite4.duration = 0.2f;
		sprite4.PlayForward();
		
		float from_x5 = player.player_TwwePos5;
		player.player_TwwePos5 -= 1800f;
		float to_x5 = player.player_TwwePos5;
		
		sprite5.from = new Vector3(from_x5,-387f,0);
		sprite5.to = new Vector3(to_x5,-387f,1f);
		sprite5.duration = 0.2f;
		sprite5.PlayForward();

		Invoke("OnInitAction",0.19f);

    }


    //恢复正确的位置
    void OnInitAction()
    {
		// Sets from and to to the same stored x for each sprite and plays each tween backwards
		// over 0.01 s. Every sprite therefore ends on its stored x, whatever state its tween was
		// in.
		Player player = Player.GetInstance();
		float from_x = player.player_TwwePos1;

		float to_x = player.player_TwwePos1;
		
		sprite1.from = new Vector3(from_x,-387f,0);
		sprite1.to = new Vector3(to_x,-387f,1f);
		sprite1.duration = 0.01f;
		sprite1.PlayReverse();

		float from_x2 = player.player_TwwePos2;

		float to_x2 = player.player_TwwePos2;
		
		sprite2.from = new Vector3(from_x2,-387f,0);
		sprite2.to = new Vector3(to_x2,-387f,1f);
		sprite2.duration = 0.01f;
		sprite2.PlayReverse();

		float from_x3 = player.player_TwwePos3;

		float to_x3 = player.player_TwwePos3;
		
		sprite3.from = new Vector3(from_x3,-387f,0);
		sprite3.to = new Vector3(to_x3,-387f,1f);
		sprite3.duration = 0.01f;
		sprite3.PlayReverse();

		float from_x4 = player.player_TwwePos4;

		float to_x4 = player.player_TwwePos4;
		
		sprite4.from = new Vector3(from_x4,-387f,0);
		sprite4.to = new Vector3(to_x4,-387f,1f);
		sprite4.duration = 0.01f;
		sprite4.PlayReverse();

		float from_x5 = player.player_TwwePos5;

		float to_x5 = player.player_TwwePos5;
		
		sprite5.from = new Vector3(from_x5,-387f,0);
		sprite5.to = new Vector3(to_x5,-387f,1f);
		sprite5.duration = 0.01f;
		sprite5.PlayReverse();
    }

}
