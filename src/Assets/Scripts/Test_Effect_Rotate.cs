/*
 * Loops an attack clip without end. Each run plays the clip and fires the effect at the
 * GetBoneTransform(BONE_TYPE.NONE) position, facing this object's forward. It then asks
 * DelayFunCallScale to call OnAniEnd after the clip's length, and OnAniEnd repeats the same steps.
 */
using DevelopeCommon;
using UnityEngine;

public class Test_Effect_Rotate : MonoBehaviour
{
    public AnimationClip attack_clip;
    public FxMakerController fx;
    Animation _animation;
    // Start is called before the first frame update
    void Start()
    {
        this._animation = GetComponent<Animation>();

        this._animation.Play(attack_clip.name);

        PlayEffect();

        DelayFunCallScale.Inst.CallBack(attack_clip.length, (param)=>
        {
            OnAniEnd(param);
        });
    }

    void PlayEffect()
    {
        this.fx.Play(this.transform.GetBoneTransform(BONE_TYPE.NONE).position);
        this.fx.RoationForward(this.transform.forward);
    }

    void OnAniEnd(DelayParam obj)
    {
       Debug.Log("OnAniend");
        // Stopping before Play makes the clip start over from its beginning.
        _animation.Stop(); 
        _animation.Play(attack_clip.name);

        PlayEffect();

        DelayFunCallScale.Inst.CallBack(attack_clip.length, (param) =>
        {
            OnAniEnd(param);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
