using UnityEngine;

public class LanguajeControl : MonoBehaviour {

	private string idioma;
	
	private bool spanish;
	
	private bool nostars;

	private exSpriteFont font;

	public string SpainText;

	public string EnglishText;

	public void Awake() {
		
		// The enum name is kept as a string, such as "Spanish", for the switch in Start.
		idioma= Application.systemLanguage.ToString();

		font = GetComponent(typeof(exSpriteFont)) as exSpriteFont;//Solo tomo el componente		
	}
	
	public void Start () {
		
		// Every language other than Spanish gets the English text.
		switch(idioma){
		
		case "Spanish" : spanish=true;
			break;
		case "English" : spanish=false;
			break;
		default : spanish=false;
			break;		
		}
		LanguajeText(spanish);
	}
	
	public void LanguajeText( bool spain ) {
		// nostars is never set here, so this check always passes.
		if(!nostars) { //Evaluando la variable de las estrellas
		//Si mi condicion es true--cambia el idioma en el spriteText del texto
		if( spain ) {
			font.text = "" + SpainText + "";
			} else {
			font.text = "" + EnglishText + "";
			}
		}
	}
}
