namespace WindowsFormsApplication1.CodeClass.Operation {
    /// <summary>
    /// A callback with no arguments, run after a tree's check changes.
    /// </summary>
    public delegate void MyDelegate();
}
