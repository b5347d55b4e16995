// Element of CodeAnimPump's chain: a sprite whose code animation is stepped once per frame.
public interface IFrameAnimatable
{
    IFrameAnimatable next_IFA { get; set; }
    IFrameAnimatable prev_IFA { get; set; }
    void StepAnimCode(float deltaTime);
}
