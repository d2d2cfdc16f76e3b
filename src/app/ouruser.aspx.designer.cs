namespace Cosmetics.app
{
    public partial class ouruser
    {
    }
}
