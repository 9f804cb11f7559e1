/*
 * Holds one combo display. Awake publishes the instance through Inst and attaches a
 * Menu_Game_NumericCombo wired to numeric_combo_back, and the public methods forward to that
 * component.
 */
using UnityEngine;

public class PlaymakerManager : MonoBehaviour
{
    public GameObject numeric_combo_back;

    /// <summary>
    /// 플레이메이커 생성
    /// </summary>
    private Menu_Game_NumericCombo _numeric_combo;

    void Awake()
    {
        Inst = this;

        _numeric_combo = gameObject.AddComponent<Menu_Game_NumericCombo>();
        _numeric_combo.comboUI_Back = numeric_combo_back;
    }

    // Use this for initialization
    void Start()
    {
        
    }

    #region Inst
    public static PlaymakerManager Inst
    {
        get;
        private set;
    }
    #endregion

    public void ResetComboCount()
    {
        // These counters are static, so the reset reaches every Menu_Game_NumericCombo, not just
        // the one added here.
        Menu_Game_NumericCombo.combo_count = 0;
        Menu_Game_NumericCombo.max_combo_count = 0;
    }

    public void SetNumericCombo()
    {
        _numeric_combo.ActiveComboUI();
    }

    public void ShowNumericCombo(bool Show)
    {
        _numeric_combo.comboUI_Back.SetActive(Show);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
