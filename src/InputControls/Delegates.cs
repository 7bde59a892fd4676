/*
 * Delegates and event-argument classes through which the input controls report a committed entry
 * to their subscriber. Each argument object pairs the row's ITPropertyCollection with the entered
 * value: a string for text and combo fields, a DateTime for the date picker. The handler therefore
 * knows which row to write without inspecting the sender. Mouse enter and leave handlers receive
 * only the control itself.
 */
namespace IPropertyGrid.InputControls;

public delegate void MyUcValueInputHandler(object sender, MyUcValueInputArgs e);
public delegate void MyUcValueMouseEnterHandler(object control);
public delegate void MyUcValueMouseLeaveHandler(object control);
public delegate void MyUcComboBoxEventHandler(object sender, MyUcComboBoxEventArgs e);
public delegate void MyUcComboBoxMouseEnterHandler(object control);
public delegate void MyUcComboBoxMouseLeaveHandler(object control);
public delegate void MyDateTimePickerEventHandler(object sender, MyDateTimePickerEventArgs e);

public class MyUcValueInputArgs : EventArgs
{
    public MyUcValueInputArgs(ITPropertyCollection coll, string value) { ITPropertyCollection = coll; Value = value; }
    public ITPropertyCollection ITPropertyCollection { get; }
    public string Value { get; }
}

public class MyUcComboBoxEventArgs : EventArgs
{
    public MyUcComboBoxEventArgs(ITPropertyCollection coll, string value) { ITPropertyCollection = coll; Value = value; }
    public ITPropertyCollection ITPropertyCollection { get; }
    public string Value { get; }
}

public class MyDateTimePickerEventArgs : EventArgs
{
    public MyDateTimePickerEventArgs(ITPropertyCollection coll, DateTime value) { ITPropertyCollection = coll; Value = value; }
    public ITPropertyCollection ITPropertyCollection { get; }
    public DateTime Value { get; }
}
