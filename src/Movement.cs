/*
 * Runs the player: moves it half a unit per arrow press, keeps the grid coordinates xplayer and
 * yplayer that the enemy's move component reads, and draws the instruction, pause, gift and win
 * dialogs. Start scatters four box copies and opens the instructions with work false, so no input
 * is taken until Ok is pressed. Each Update clears init and enemy, then, while work is true,
 * applies at most one arrow step and sets enemy to 2. Touching a box applies a random OpenGift
 * effect, and touching home opens the win dialog.
 */
using System;
using UnityEngine;

public class Movement:MonoBehaviour
{
	/// <summary>
	/// Grid column. Each arrow step changes it by one while the transform moves 0.5 units, and
	/// OpenGift treats 0 to 19 as its range.
	/// </summary>
	public int xplayer=10;
	public int yplayer;
	/// <summary>
	/// Count of successful arrow steps, shown in the win dialog.
	/// </summary>
	int ctr=0;
	/// <summary>
	/// Drops to 0 on every working frame and is reset to 1, so enemy becomes 2 on each such frame.
	/// </summary>
	int pturn;
	public int enemy;
	public int turns;
	public bool init;
	bool instructions;
	public bool work=true;
	bool menuOpen;
	bool aBox;
	public bool aEnd;
	GameObject[] boxes=new GameObject[4];
	void Start()
	{
		pturn = 1;
		int b;
		double dx1,dx2;
		for(b=0;b<3;++b){
			boxes[b]=Instantiate(GameObject.FindGameObjectWithTag("Box")) as GameObject;
			// Next's upper bound is exclusive, so dx1 is -3 to 3 and dx2 is -3 to -1. Negative x
			// gets -0.175 and others get +0.32, so -2 gives -2.175 and 2 gives 2.32. A dx2 of -1
			// gives y = -1.32.
			dx1=new System.Random().Next(-3, 4);
			dx2=new System.Random().Next(-3, 0);
			if(dx1<0)
				dx1=dx1-0.175;
			else
				dx1=dx1+0.32;
			dx2=dx2-0.32;
			boxes[b].transform.localPosition=new Vector3((float)dx1,(float)dx2,0);
			
			boxes[b].GetComponent<SpriteRenderer> ().enabled = true;
			System.Threading.Thread.Sleep(300);
		}
		double x,y;
		x=new System.Random().Next(-1, 5);
		y=new System.Random().Next(0, 4);
		if(x<0)
			x=x-0.175;
		else
			x=x+0.32;
		boxes[3]=Instantiate(GameObject.FindGameObjectWithTag("Box")) as GameObject;
		boxes[3].transform.localPosition=new Vector3((float)x,(float)y-0.32f,0);
		boxes[3].GetComponent<SpriteRenderer> ().enabled = true;
		instructions = true;
		work=false;
	}
	
	void Update()
	{
		if (Input.GetKey ("p")) {
			menuOpen=true;
			work=false;
		}
		// Cleared each frame, so init is true only in a frame with an actual step; enemy is set
		// again below while work is true.
		init = false;
		enemy = 0;
		if(work){
			// The else-if chain takes at most one step per frame. A step past the bounds 4.3,
			// -5.4, 4.9 or -4.7 is ignored, leaving init false and ctr unchanged.
			if (Input.GetKeyDown (KeyCode.UpArrow))
			{
				Vector3 pos = transform.position;
				if(pos.y+0.5f<=4.3)
				{
					transform.Translate(0,0.5f,0);
					yplayer++;
					ctr++;
					init=true;
				}
			}
			else if (Input.GetKeyDown (KeyCode.DownArrow))
			{
				Vector3 pos = transform.position;
				if(pos.y-0.5f>=-5.4)
				{
					ctr++;
					transform.Translate(0,-0.5f,0);
					yplayer--;
					init=true;
				}
			}
			else if (Input.GetKeyDown (KeyCode.RightArrow))
			{
				Vector3 pos = transform.position;
				if(pos.x+0.5f<=4.9)
				{
					transform.Translate(0.5f,0,0);
					ctr++;
					xplayer++;
					init=true;
				}
			}
			
			else if (Input.GetKeyDown (KeyCode.LeftArrow))
			{
				if(transform.position.x-0.5f>=-4.7)
				{
					transform.Translate(-0.5f,0,0);
					ctr++;
					xplayer--;
					init=true;
				}
			}
			pturn--;
			if(pturn==0)
			{
				enemy=2;
				pturn=1;
			}
		}
	}
	void OnGUI()
	{
		if (instructions) {
			work=false;
			GUI.Box(new Rect(400,150,200,500), "Instructions .");
			GUI.Label (new Rect (440, 240, 120, 80),
			           "Try to reach your home Before the frog reaches you .");
			GUI.Label (new Rect (440, 320, 120, 40),
			           "The boxes may help you .");
			GUI.Label (new Rect (440, 360, 120, 100),
			           "You are to be ahead with at least one move otherwise you'll be cought .");
			GUI.Label (new Rect (440, 460, 120, 40),
			           "You can Press 'p' for the menu ");
			GUI.Label (new Rect (440, 500, 120, 60),
			           "Make some discoveries & Good Luck .");
			if (GUI.Button (new Rect (440, 560, 120, 40), "Ok !")) {
				instructions = false;
				work = true;
			}
				}
		if (menuOpen) {
			work=false;
			GUI.Box (new Rect (350, 350, 300, 350), "What do you want to do now ?! ");
			if(GUI.Button(new Rect(440,450,120,40),"Resume . ")){
				menuOpen =false;
				work = true;
			}
			if (GUI.Button(new Rect(440,550,120,40)," Restart ."))
			{
				Application.LoadLevel ("Scene1");
			}
			if (GUI.Button (new Rect (440, 650, 120, 40), " Exit .")) {
				Application.Quit();
			}
				
		}
		if(aBox){

			GUI.Box(new Rect(350,350,300,300),"a Gift !");
				work=false;
				if(GUI.Button(new Rect(440,450,120,40),"Discover it .")){
					work=true;
					OpenGift();
					aBox=false;
				}
			}
		if (aEnd) {
			work = false;
			GUI.Box (new Rect (350,350,300,300), "You won !! ");
			GUI.Label (new Rect (350,390,300,300)," You made "+ctr+" moves . ");
			GUI.Label (new Rect (350,430,300,300), "Congratulations .");
			if(GUI.Button(new Rect(440,470,120,40),"Play Again .")){
				Application.LoadLevel("Scene1");
				work = true;
			}
			else if (GUI.Button (new Rect (440, 550, 120, 40), "Exit .")) {
				Application.Quit();
				work=true;
			}
		}
	}
	void OnCollisionEnter (Collision col)
	{
		if (col.collider.name=="home") {
			Destroy (col.gameObject);
			aEnd = true;
		}
		else if (col.collider.tag=="Box")
		{
			Destroy (col.gameObject);
			aBox=true;
			OnGUI();
			// aBox is set again after the direct OnGUI call so that OpenGift's check passes even
			// if that call cleared it.
			aBox=true;
			OpenGift();
			
		}
	}
	/// <summary>
	/// Picks a choice from 1 to 5. Choice 1 moves the player up 2 to 4 rows, and 3 jumps to grid
	/// (19,19). Choice 4 shifts by -2 to 2 on each axis. Choices 2 and 5 put the enemy at
	/// (-4.68,-5.3) with grid (0,0).
	/// </summary>
	void OpenGift()
	{
		if (aBox) {
			
			int choice = new System.Random().Next(1,6);
			if (choice == 1) {
				int up = new System.Random().Next (2, 5);
				yplayer = yplayer + up;
				transform.Translate (0, up * 0.5f, 0);
			} else if (choice == 3) {
				transform.localPosition = new Vector3 (4.84f, 4.19f, 0f);
				xplayer = 19;
				yplayer = 19;
			} else if (choice == 4) {
				bool fine = true;
				int cx, cy;
				cx = new System.Random ().Next (-2, 3);
				cy = new System.Random ().Next (-2, 3);
				// If the shift would leave 0 to 19 on either axis, choice 1's upward jump is used
				// instead; for example, xplayer 19 with cx 1 falls back.
				if (xplayer + cx > 19 || xplayer + cx < 0 || yplayer + cy > 19 || yplayer + cy < 0) {
					int up = new System.Random ().Next (2, 5);
					yplayer = yplayer + up;
					transform.Translate (0, up * 0.5f, 0);
					fine = false;
				}
				if (fine) {
					transform.Translate (cx * 0.5f, cy * 0.5f, 0f);
					xplayer = xplayer + cx;
					yplayer = yplayer + cy;
				}
			} else {
				GameObject.FindGameObjectWithTag ("enemy").transform.localPosition = new Vector3 (-4.68f, -5.3f, 0f);
				GameObject.FindGameObjectWithTag ("enemy").GetComponent<move> ().enex = 0;
				GameObject.FindGameObjectWithTag ("enemy").GetComponent<move> ().eney = 0;
			}
		}
		aBox=false;
	}
}
