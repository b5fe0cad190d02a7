namespace LensUtility.ViewModels
{
    /// <summary>
    /// One AF limit position of the lens: its slot in the ROM's position table and the text shown
    /// for it.
    /// </summary>
    class LimitPosition
    {
        public LimitPosition(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; private set; }

        public string Name { get; private set; }
    }
}
