namespace ZenriVel.Tray.SDCards;

/// <summary>
/// A page of the SD-card wizard.
/// </summary>
public interface ICardWizard
{
    /// <summary>
    /// Whether the wizard's Next button is enabled on this page.
    /// </summary>
    bool IsNextEnabled { get; }

    /// <summary>
    /// Called when the user presses Next on this page: completes the step and returns true to
    /// move on, or false to stay on the page.
    /// </summary>
    Task<bool> OnNextStepAsync();
}
