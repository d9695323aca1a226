using UnityEngine;
public class ItemsInfo : MonoBehaviour
{
public EasyFontTextMesh boost;
public EasyFontTextMesh oil;
public EasyFontTextMesh emp;
    // Use this for initialization
    void Start()
    {
    
    }
    void OnShop()
    {
       // Shop.Start reads this once, opens the items tab and clears it.
       Shop.showItemFirst = true;
        ChangeScene.StartChange("Shop", 1f); 
    }
    // Update is called once per frame
    void Update()
	{

      // Read every frame so counts bought elsewhere show at once; a missing key shows 0.
      boost.Text=""+PlayerPrefs.GetInt("Boost",0);

		oil.Text=""+PlayerPrefs.GetInt("Oil",0);

		emp.Text=""+PlayerPrefs.GetInt("Emp",0);
	}
}
