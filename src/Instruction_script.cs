using UnityEngine;

public class Instruction_script : MonoBehaviour {
	private Main_Script main;
	private exSprite instructionPic;
	private int idxIns, onLevel;
	private string picNum;
	private bool blhKlik, onPC, onDisplay;

	void Awake () {
		main = GameObject.Find("Controller").GetComponent<Main_Script>();
		gameObject.GetComponent<UIButtonMaxi>().SetValueChangedDelegate(klikThis);
		idxIns = 0;
		instructionPic = GameObject.Find("instruction-pic").GetComponent<exSprite>();
	}

	void Update () {
		
	}

	bool isPC() {
		onPC = true;
		#if UNITY_WEBGL
		if(Application.platform == RuntimePlatform.WebGLPlayer) {
			onPC = true;
		}
		else {
			onPC = false;
		}	
		#elif UNITY_ANDROID
		onPC = false;
		#else
		onPC = true;
		#endif
		return onPC;
	}

	public void displayInstruction(int level) {
		onDisplay = false;
		if(blhKlik)
			blhKlik = false;

		onLevel = level;
		cekIdxIns(onLevel);

		if(picNum!=string.Empty) {
			Texture2D instruction = Resources.Load<Texture2D>(("Instruction-pic/"+"instruction"+picNum));
			instructionPic.transform.localScale = new Vector3(0,0,1);
			instructionPic.GetComponent<Renderer>().material.mainTexture = instruction;
			AnimateScale.Do(instructionPic.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(1,1,1),EZAnimation.bounceOut,0.6f,1,null,overDisplay);
		}
		else {
			Destroy(gameObject);
			main.endOfInstruction();
		}
	}

	void klikThis(IUIObject obj) {
		if(blhKlik) {
			blhKlik = false;
			onDisplay = true;
			AnimateScale.Do(instructionPic.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(0,0,1),EZAnimation.linear,0.3f,0,null,overDisplay);
		}
	}

	void cekIdxIns(int level) {
		idxIns++;
		picNum = string.Empty;
		if(level == 1) {
			if(idxIns == 1) {
				if(isPC()) 
					picNum = "01pc";
				else 
					picNum = "01";
			}
			else if(idxIns == 2) {
				picNum = "02";
			}
		}
		else if(level == 13) {
			if(idxIns == 1) {
				picNum = "04";
			}
		}
		else if(level == 14) {
			if(idxIns == 1) {
				picNum = "05";
			}
		}
		else if(level == 18) {
			if(idxIns == 1) {
				picNum = "08b";
			}
		}
		else if(level == 22) {
			if(idxIns == 1) {
				picNum = "03";
			}
		}
		else if(level == 34) {
			if(idxIns == 1) {
				picNum = "09";
			}
		}
		else if(level == 37) {
			if(idxIns == 1) {
				picNum = "15";
			}
		}
		else if(level == 39) {
			if(idxIns == 1) {
				picNum = "06";
			}
		}
		else if(level == 41) {
			if(idxIns == 1) {
				picNum = "07";
			}
		}
		else if(level == 44) {
			if(idxIns == 1) {
				picNum = "08";
			}
		}
		else if(level == 61) {
			if(idxIns == 1) {
				picNum = "11";
			}
			else if(idxIns == 2) {
				if(isPC()) 
					picNum = "16";
				else 
					picNum = "16b";
			}
		}
		else if(level == 64) {
			if(idxIns == 1) {
				picNum = "12";
			}
		}
		else if(level == 65) {
			if(idxIns == 1) {
				picNum = "13";
			}
		}
		else if(level == 69) {
			if(idxIns == 1) {
				picNum = "14";
			}
		}
		else if(level == 81) {
			if(idxIns == 1) {
				picNum = "10";
			}
		}
		else if(level == 83) {
			if(idxIns == 1) {
				picNum = "17";
			}
		}

		if(picNum == "01pc") 
			instructionPic.width = 900;
		else if(picNum!=string.Empty) 
			instructionPic.width = 480;
	}

	void overDisplay(EZAnimation anim) {
		if(onDisplay) {
			displayInstruction(onLevel);
		}
		else {
			blhKlik = true;
		}
	}
}
