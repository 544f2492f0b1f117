/*
 * Objective over a set of bins, which are registered with addBin before activation. If no bin is
 * full at activation, it finishes at once; otherwise every bin starts its looping animation and
 * the prompt is shown. On each update the manager's progress clock runs while all bins are empty
 * and stops while any bin is full.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveEmptyBins : BaseObjective
{

	private List<Bin> bins;
	/// <summary>
	/// Mirrors bins.Count and is the bound for every loop over bins.
	/// </summary>
	private int binsCount;

    public ObjectiveEmptyBins(ObjectivesManager objectivesManager) : base(objectivesManager, null)
	{
		bins = new List<Bin>();
	} 

	public override void onActivate()
	{
		if (anyBinsStillFull())
		{
			setObjectsLoopingAnimationRunning(true);
            objectivesManager.displayMessage(GameManager.getInstance.getTextLoader().OBJECTIVE_EMPTY_BINS);
		}
		else
		{
			setObjectiveFinished();
        }
    }

	public override void onUpdate()
	{
		if (!anyBinsStillFull())
		{
			objectivesManager.startProgressClock();
		}
		else
		{
			objectivesManager.stopProgressClock();
		}
	}

	public override void onVehicleActivated(BaseVehicle activatedVehicle)
	{
		
	}

	public void addBin(Bin bin)
	{
		bins.Add(bin);
		binsCount++;   
	} 

	private void setObjectsLoopingAnimationRunning(bool running)
	{
		for (int i = 0; i < binsCount; i++)
		{
			if (running)
			{
				bins[i].startLoopingAnimation();
			}
			else
			{
				bins[i].stopLoopingAnimation();
			}
		}
	}

	/// <summary>
	/// Besides returning the answer, this keeps each bin's looping animation in step with its
	/// state: full bins animate and empty ones stop. With no bins it returns false.
	/// </summary>
	private bool anyBinsStillFull()
	{
		bool anyBinsStillFull = false;

		for (int i = 0; i < binsCount; i++)
		{
			var bin = bins[i];
			if (!bin.isEmpty())
			{
				anyBinsStillFull = true;

				bin.startLoopingAnimation();
			}
			else
			{
				bin.stopLoopingAnimation();
			}
        }
		return anyBinsStillFull;
	}

    /// <summary>
    /// Closes the clock without the failure sound and stops every bin's animation.
    /// </summary>
    public override void onFinished()
    {
        objectivesManager.forceCloseProgressClock();
        this.setObjectiveFinished();
        this.setObjectsLoopingAnimationRunning(false);
    }
}
