/*
 * Sets the UI Image fill amounts for the health, energy, virus and vaccine bars. Health and energy
 * arrive as raw values and are divided by 100, so 50 energy fills half the bar. Virus and vaccine
 * values are used directly and need to be fractions from 0 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar_Manager : MonoBehaviour {
    public Image HealthBar, Energy, Virus, Vacine;
    float CurHealth, CurEnergy, Property;
    float HealthMax = 100f, EnergyMax = 100f;

    void Awake() {

    }

    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void UpdateHealth(float NewHealth) {
        HealthBar.fillAmount = NewHealth / HealthMax;
    }

    public void UpdateEnergy(float NewEnergy) {
        Energy.fillAmount = NewEnergy / EnergyMax;
    }

    public void UpdateVirus(float NewVirus) {
        Virus.fillAmount = NewVirus;
    }

    public void UpdateVacine(float NewVacine) {
        Vacine.fillAmount = NewVacine;
    }
}
