using UnityEngine;

/// <summary>
/// Shows only the child whose index equals getCounts; an out-of-range count hides all.
/// </summary>
public class OnLineBoxPageFather : MonoBehaviour
{
    [SerializeField] private GameObject[] GoldNums;

    public void ShowGold(int getCounts)
    {
        for(int i=0;i<GoldNums.Length;i++)
        {
            if(getCounts == i)
            {
                GoldNums[i].SetActive(true);
            }
            else
            {
                GoldNums[i].SetActive(false);
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
