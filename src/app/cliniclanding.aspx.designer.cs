namespace Cosmetics.app
{
    public partial class cliniclanding
    {
    }
}
