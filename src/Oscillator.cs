/*
 * Makes a transform sway by driving its local rotation, scale and position around base values with
 * sine and cosine waves. Setup runs from Start: it captures the base values and, if Running is
 * set, starts the loop after delayToInit. StartOscillator restarts a coroutine that ticks every
 * Frequency seconds. Each tick advances every phase by speed × ramp factor ×
 * FTimeManager.Instance.Scale and eases the transform halfway toward its target. The ramp factor
 * climbs by a fixed increment per tick up to 1. A channel whose amplitude is zero locks once the
 * transform is near its Original value, and stops being driven.
 */
using UnityEngine;
using System.Collections;

public class Oscillator : MonoBehaviour
{

    #region vars
    public float  delayToInit=0;

    public bool   Running=false;
    public bool   CheckForLowPerformanceBlock=false;
    public float  ScaleOscillationX=0f;
    public float  ScaleOscillationY=0f;
    public float  PosOscillationX=0f;
    public float  PosOscillationY=0f;
    public bool   AllowFlip=false;
    public float  RotationOscillation=0f;
    public float  DelayX=0f;
    public float  DelayY=0f;
    public float  DelayRot=0f;
    public float  SpeedRadiansPX=0f;
    public float  SpeedRadiansPY=0f;
    public float  SpeedRadiansR=0f;
    public float  SpeedRadiansSX=0f;
    public float  SpeedRadiansSY=0f;
    public Vector3 SettedPosition;
    public Vector3 SettedScale;
    public Vector3 OriginalScale;
    public Vector3 OriginalPosition;
    public float OriginalRotation;

    //scheduling sin() cos() -1 1
    float _spx=0f;
    float _cpy=0f;
    float _ssx=0f;
    float _csy=0f;

    //runtime oscillation
    float _ro=0f;

    //speed adjust, ramp rate
    float _sf=0f;
    public bool  PrepareForDrawCallBatching=true;

    //schedulers
    float _rpx, _rpy, _rpr, _rsx, _rsy;

    bool _blockFlip=false;

    Vector2 _sprScl=Vector2.zero;

    public  float Frequency=0.02f;

    bool  _started=false;
    private bool  _lowPerformanceBlock=false;

    private Vector3 _p;
    private Vector3 _ls;
    private Vector3 _lr;


    private float _plp;
    private float _rlp;
    private float _slp;

    /// <summary>
    /// Starting from 0, this increment brings the ramp to 1 in 20 ticks. With Frequency 0.02 that
    /// is about 0.4 s, or longer when frames are slower than Frequency.
    /// </summary>
    private float _sfInc=0.05f;
    private float _lastFlip=1;
    private bool  _ff=true;

    /// <summary>
    /// NaN marks the rotation as unassigned, because 0 degrees is a valid base. Position and scale
    /// use Vector3.zero as their unset marker, so a deliberate zero base there is replaced by the
    /// transform's value.
    /// </summary>
    public float SettedRotation=float.NaN;

    public bool  PosLocked;
    public bool  RotLocked;
    public bool  SclLocked;

    /// <summary>
    /// This is a squared-distance threshold, equal to a distance of 0.003 units.
    /// </summary>
    private float _sqrLimit=9e-06f;
    public float EditorSpeedFade=0;

    #endregion

    public void DelayedStartOscillator()
    {
        StartOscillator();
    }

    public void StartOscillator(float sf=0)
    {
        // The flag is refreshed only when checking is enabled and the manager exists; otherwise
        // the previous value stays.
        if(CheckForLowPerformanceBlock && GlobalGameManager.Instance)
        {
            _lowPerformanceBlock=GlobalGameManager.Instance.globalGameData.lowPerformance;
        }
        if(_lowPerformanceBlock)
        {
            return;
        }
        _sf=sf;
        Running=true;

        // Stopping by name first keeps a single loop running when StartOscillator is called again.
        // Stopping by string only affects coroutines that were started by string.
        StopCoroutine("UpdateOscillator");
        StartCoroutine("UpdateOscillator");
    }

    public float RotOscillation
    {
        get{ return _ro; }
    }

    public void StopOscillator()
    {
        Running=false;
        StopCoroutine("UpdateOscillator");
    }

    /// <summary>
    /// With reset, the ramp starts again from zero. Without it, the ramp continues from its current
    /// value at the new increment.
    /// </summary>
    public void SetSpeedFadeIncrement(float sfInc=0.05f,bool reset=true)
    {
        _sfInc=sfInc;
        if(reset)
        {
            _sf=0;
        }
    }
    #region externals
    public void ResetScales(Vector3 ls, Vector2 ss)
    {
        transform.localScale = ls;
    }
    public void ResetPosition(Vector3 p)
    {
        transform.localPosition = p;
    }
    #endregion



    #region unity callbacks
    void Start()
    {
        Setup();
    }

    public void Setup()
    {
        // Cancels any pending start so that calling Setup again does not queue a second delayed
        // start.
        CancelInvoke("DelayedStartOscillator");
        if(SettedPosition==Vector3.zero)
        {
             SettedPosition  = transform.localPosition;
        }
        if(SettedScale==Vector3.zero)
        {
             SettedScale     = transform.localScale;
        }
        if(float.IsNaN(SettedRotation))
        {
             SettedRotation  = transform.localRotation.eulerAngles.z;
        }

        if(Running)
        {
            Invoke("DelayedStartOscillator",delayToInit);
        }

        _started=true;
    }

    void OnEnable()
    {
        // Unity stops coroutines when the object is disabled, so they restart here. The _started
        // check skips the first OnEnable, which runs before Start has called Setup.
        if(Running && _started)
        {
            StartOscillator();
        }
    }

    //sin
    IEnumerator UpdateOscillator()
    {
        //update schedulers
        while(Running)
        {
            // While the time manager is missing or paused, no phase advances, but the loop keeps
            // waiting and resumes where it left off.
            if(FTimeManager.Instance && !FTimeManager.Instance.IsPaused)
            {
                if(!RotLocked)
                {
                    _rpr+=SpeedRadiansR*_sf*FTimeManager.Instance.Scale;
                    _ro=Mathf.Cos(_rpr+DelayRot);
                    _lr=transform.localEulerAngles;
                    if(Mathf.Approximately(RotationOscillation,0))
                    {
                        _rlp=(_lr-new Vector3(0, 0, OriginalRotation)).sqrMagnitude;
                        RotLocked=_rlp <= _sqrLimit;
                    }else
                    {
                        // For example, SettedRotation 10, RotationOscillation 5 and _ro 0.5 give a
                        // z rotation of 12.5 degrees.
                        transform.localEulerAngles=new Vector3(0,0,SettedRotation+_ro*RotationOscillation);
                    }
                }
                if(!SclLocked || AllowFlip)
                {
                    if(SpeedRadiansSX!=0)
                    {
                        //Scale
                        _rsx+=SpeedRadiansSX*_sf*FTimeManager.Instance.Scale;
                        // The X scale uses a sine and the Y scale a cosine, so with equal speeds
                        // and delays the two axes pulse a quarter cycle apart. DelayX and DelayY
                        // also offset the position phases.
                        _ssx=Mathf.Sin(_rsx+DelayX);
                    }

                    if(SpeedRadiansSY!=0)
                    {
                        _rsy+=SpeedRadiansSY*_sf*FTimeManager.Instance.Scale;
                        _csy=Mathf.Cos(_rsy+DelayY);
                    }

                    _ls=transform.localScale;
                    if(Mathf.Approximately(ScaleOscillationX,0) && Mathf.Approximately(ScaleOscillationY,0))
                    {
                        _slp=(OriginalScale-_ls).sqrMagnitude;
                        SclLocked=_slp <= _sqrLimit;
                        // With batching preparation on, the scale locks only at exactly one.
                        if(SclLocked && PrepareForDrawCallBatching)
                        {
                            SclLocked=transform.localScale==Vector3.one;
                        }
                    }


                    if(PrepareForDrawCallBatching &&_ls!=Vector3.one)
                    {
                        if((_ls-Vector3.one).sqrMagnitude>=_sqrLimit)
                        {
                            transform.localScale=Vector3.Lerp(_ls,Vector3.one,0.5f);
                        }else
                        {
                            transform.localScale=Vector3.one;
                        }
                    }
                    // Moves halfway from the scale read at the start of this tick toward the
                    // target, so each tick halves the remaining gap. For example, from 1.0 toward
                    // 1.2 the result is 1.1.
                    transform.localScale=Vector3.Lerp(
                        _ls,
                        new Vector3(SettedScale.x + _ssx*ScaleOscillationX,
                            SettedScale.y + _csy*ScaleOscillationY,
                            SettedScale.z),0.5f);
                }
                if(!PosLocked)
                {
                    _p=transform.localPosition;
                    if(Mathf.Approximately(PosOscillationX,0) && Mathf.Approximately(PosOscillationY,0))
                    {
                        _plp=(OriginalPosition-_p).sqrMagnitude;
                        PosLocked=_plp <= _sqrLimit;
                    }

                    if(!PosLocked)
                    {
                        if(SpeedRadiansPX!=0)
                        {
                            _rpx+=SpeedRadiansPX*_sf*FTimeManager.Instance.Scale;
                            _spx=Mathf.Sin(_rpx+DelayX);
                        }
                        if(SpeedRadiansPY!=0)
                        {
                            _rpy+=SpeedRadiansPY*_sf*FTimeManager.Instance.Scale;
                            _cpy=Mathf.Cos(_rpy+DelayY);
                        }

                        // Position uses the same halfway easing. For example, x = 0 toward
                        // SettedPosition.x 2 plus 0.5 × 4 = 4 gives 2.
                        _p=Vector3.Lerp(_p,
                            new Vector3(SettedPosition.x+_spx*PosOscillationX,
                                SettedPosition.y+_cpy*PosOscillationY,
                                SettedPosition.z),0.5f);

                        transform.localPosition=_p;
                    }
                }

                _sf=(_sf<1)?Mathf.Min(_sf+_sfInc,1):1;
                // A public copy of the ramp factor; nothing in this class reads it back.
                EditorSpeedFade=_sf;
            }
            // WaitForSeconds uses scaled time, so Time.timeScale also stretches the tick interval.
            yield return new WaitForSeconds(Frequency);
        }
    }

    void OnDestroy()
    {
        StopAllCoroutines();
        CancelInvoke("DelayedStartOscillator");
    }
    #endregion
}
