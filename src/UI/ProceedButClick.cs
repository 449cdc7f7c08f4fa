/*
 * Button handler whose click raises the async loader's proceed-button event through EventManager.
 */
namespace UI
{
    public class ProceedButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendAsyncLoaderProceedButtonClick();
        }
    }
}
