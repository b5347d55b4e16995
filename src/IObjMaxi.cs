// An object that can be passed to a Maxi click delegate (UIButtonMaxi).
public interface IObjMaxi
{
}

public delegate void MaxiValueChangedDelegate(IObjMaxi obj, int data);
