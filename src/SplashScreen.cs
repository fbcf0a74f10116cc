using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades the splash background image, then opens the Main scene.
/// </summary>
public class SplashScreen : MonoBehaviour 
{
    public GameObject backgrountToAlpha;
    
    int countFire = 0;
    bool isRunningFire = false;
    Color colorWhite;

    void Start(){
        //Serve pra colocar a variável da cor inicial como a cor branca
        colorWhite = Color.white;
        hiddeSplashScreen();
    }

    public void hiddeSplashScreen() {
        StartCoroutine(OnHiddeSplashScreen());
    }

    /// <summary>
    /// The splash stays fully opaque for one second. Alpha then drops by 0.1 every 0.1 s, from 0.9
    /// down to 0.4, about half a second in total. The scene changes while the image is still at
    /// 0.4, without reaching zero.
    /// </summary>
    IEnumerator OnHiddeSplashScreen () {
        yield return new WaitForSeconds(1);

        /*
            A partir daqui, é a sequência de fazer o background desaparecer, por meio da alteração
            do 'alpha' (do RGBA) de 1(total-opaco) até 0.4.
            A variável 'colorWhite' recebe a nova cor, e o componente 'color' da imagem recebe a nova cor.
        */

        colorWhite.a = 0.9f; 
        backgrountToAlpha.GetComponent<UnityEngine.UI.Image>().color = colorWhite;
        yield return new WaitForSeconds(0.1f); 

        colorWhite.a = 0.8f; 
        backgrountToAlpha.GetComponent<UnityEngine.UI.Image>().color = colorWhite;                      
        yield return new WaitForSeconds(0.1f);

        colorWhite.a = 0.7f; 
        backgrountToAlpha.GetComponent<UnityEngine.UI.Image>().color = colorWhite;
        yield return new WaitForSeconds(0.1f);
         
        colorWhite.a = 0.6f; 
        backgrountToAlpha.GetComponent<UnityEngine.UI.Image>().color = colorWhite;            
        yield return new WaitForSeconds(0.1f);
         
        colorWhite.a = 0.5f; 
        backgrountToAlpha.GetComponent<UnityEngine.UI.Image>().color = colorWhite;           
        yield return new WaitForSeconds(0.1f);
         
        colorWhite.a = 0.4f; 
        backgrountToAlpha.GetComponent<UnityEngine.UI.Image>().color = colorWhite;

        //Muda de tela para entrar no jogo pela tela principal
        SceneManager.LoadScene("Main");
    }
}
