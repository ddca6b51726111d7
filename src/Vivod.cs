/*
 * Drives one TextMeshPro label whose content displayMode picks every frame. It can show rounded
 * counts read from Dobicha, Miod or Opers on target, a launch-readiness message or an airship
 * status line. In mode 5 it moves the object named E2 between two fixed positions, depending on
 * whether the stored nektar covers the airship's need. Modes 3 and 5 reassign target to the
 * spawned airship clone when one exists, so from then on target no longer holds the inspector
 * choice.
 */
using UnityEngine;
using TMPro;

public class Vivod : MonoBehaviour
{
    //Объекты
    public GameObject target;
    /// <summary>
    /// Compared against exact values from 0 to 8; any other value leaves the label's text
    /// unchanged.
    /// </summary>
    public float displayMode;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<TMP_Text>().text="новый текст";
    }
    // Update is called once per frame
    void Update()
    {
        if(this.displayMode==1)
        {
        // Mathf.Round sends halves to the even neighbour, so 2.5 displays as 2 and 3.5 as 4.
        GetComponent<TMP_Text>().text=Mathf.Round(target.GetComponent<Dobicha>().nektar).ToString();
        }
        if(this.displayMode==0)
        {
        GetComponent<TMP_Text>().text=Mathf.Round(target.GetComponent<Miod>().nektar).ToString();
        }
        if(this.displayMode==6)
        {
        GetComponent<TMP_Text>().text=Mathf.Round(target.GetComponent<Miod>().miod).ToString();
        }
         if(this.displayMode==7)
        {
        GetComponent<TMP_Text>().text=Mathf.Round(target.GetComponent<Opers>().shopmiod).ToString();
        }
          if(this.displayMode==8)
        {
        GetComponent<TMP_Text>().text=Mathf.Round(target.GetComponent<Opers>().money).ToString();
        }
        if(this.displayMode==2)
        {
            // Exact float comparison: the readiness check runs only when the vrag object's y is
            // exactly 2. Above 2 shows the preparing message, and below 2 leaves the text as it
            // was.
            if(target.GetComponent<Miod>().vrag.transform.position.y==2)
            {
            // Nektar must be strictly above 40; exactly 40 still reads as insufficient.
            if(target.GetComponent<Miod>().nektar>40)
            {
                GetComponent<TMP_Text>().text="Fully ready to start";
            }
            else
            {
                GetComponent<TMP_Text>().text="Insufficient resources";
            }
            }
            else if(target.GetComponent<Miod>().vrag.transform.position.y>2)
            {
                GetComponent<TMP_Text>().text="Preparing the rocket for launch";
            }
        }
        //Вывод на pc 
        if(this.displayMode==3)
        {
            if(GameObject.Find("Dirizabl(Clone)")!=null)
            {
        
         // Instantiate appends "(Clone)" to the prefab's name, so this finds an airship spawned by
         // Star_D.
         target=GameObject.Find("Dirizabl(Clone)");
            // reg values 1, 0 and 2 map to landing, none and waiting; any other value keeps the
            // previous text.
            if(target.GetComponent<Operaotrd>().reg==1)
            {
                print("f");
                GetComponent<TMP_Text>().text="The airship lands";
            }
            if(target.GetComponent<Operaotrd>().reg==0)
            {
                GetComponent<TMP_Text>().text="No airships needing refueling";
            }
            if(target.GetComponent<Operaotrd>().reg==2)
            {
                GetComponent<TMP_Text>().text="One airship awaits refueling";
            }
        }
        else
        {
                GetComponent<TMP_Text>().text="No airships needing refueling";
        }
            
        }
        if(this.displayMode==4)
        {
            GetComponent<TMP_Text>().text=Mathf.Round(target.GetComponent<Miod>().money).ToString();
        }
        if(this.displayMode==5)
        {
            
            
         if(GameObject.Find("Dirizabl(Clone)")!=null)
        {

        target=GameObject.Find("Dirizabl(Clone)");
        // The fuel comparison runs only when InteractionState is 0; any other state places E2 at
        // the second position.
        if(target.GetComponent<Operaotrd>().InteractionState==0)
        {
    
            // The fuel needed is miodMax minus miod. With miodMax 50, miod 20 and nektar 25, the
            // need of 30 exceeds the stock, so the warning shows and E2 moves to 1512,441.
            if(target.GetComponent<Operaotrd>().miodMax-target.GetComponent<Operaotrd>().miod>GameObject.Find("Trigger_Mioda").GetComponent<Miod>().nektar)
            {
                GetComponent<TMP_Text>().text="The operation is impossible due to lack of fuel";
                GameObject.Find("E2").GetComponent<Transform>().position=new Vector3(1512,441,0);
            }
            else
            {
                // E2 is shown or hidden only by moving it between these two fixed positions, never
                // by enabling or disabling it.
                GameObject.Find("E2").GetComponent<Transform>().position=new Vector3(-200,-200,0);
            }
        }
        else
        {
            GameObject.Find("E2").GetComponent<Transform>().position=new Vector3(-200,-200,0);
        }
        }
        }
        
    }
}
