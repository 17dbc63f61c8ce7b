/*
 * On either a win or a loss, sets the force field's length to zero and stops the tornado particle
 * system. The handlers subscribe to GameStateMng's static events while the component is enabled
 * and unsubscribe when it is disabled.
 */
using UnityEngine;

public class TornadoParticleManager : MonoBehaviour
{

    public ParticleSystemForceField particleForceField;
    public ParticleSystem tornadoParticle;
  

    private void OnEnable()
    {
        
        GameStateMng.OnWin += GameStateMng_OnGameEnded;
        GameStateMng.OnLoose += GameStateMng_OnLoose;
    }

    private void GameStateMng_OnLoose()
    {
        particleForceField.length = 0;
        tornadoParticle.Stop();
    }

    private void GameStateMng_OnGameEnded()
    {
        particleForceField.length = 0;
        tornadoParticle.Stop();
    }

    private void OnDisable()
    {
        GameStateMng.OnLoose -= GameStateMng_OnLoose;
        GameStateMng.OnWin -= GameStateMng_OnGameEnded;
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
