/*
 * Game step contract: id, initialisation from a game starter, HasStep and SetStep.
 */
using Norvelix;

public interface IGameStep
{
    string GetStepId();
    void InitGameStep(IGameStarter gameStarter);
    bool HasStep();
    void SetStep();
}
