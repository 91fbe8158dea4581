// Stand-in for the GoKit tween kit: Go.to with the config members that src/ calls. Engine.frame
// advances the running tweens.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum GoEaseType{
	Linear,BackIn,BackOut,BounceOut
}

public class GoTweenConfig{
	internal List<KeyValuePair<string,object>> properties=new List<KeyValuePair<string,object>>();
	internal GoEaseType easeType=GoEaseType.Linear;
	internal Action<GoTween> onCompleteHandler;

	public GoTweenConfig position(Vector3 end){ return prop("position",end); }
	public GoTweenConfig localPosition(Vector3 end){ return prop("localPosition",end); }
	public GoTweenConfig floatProp(string propertyName,float end){ return prop(propertyName,end); }

	GoTweenConfig prop(string propertyName,object end){
		properties.Add(new KeyValuePair<string,object>(propertyName,end));
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType){
		this.easeType=easeType;
		return this;
	}

	public GoTweenConfig onComplete(Action<GoTween> onComplete){
		onCompleteHandler=onComplete;
		return this;
	}
}

public class GoTween{
	object target;
	float duration,elapsed;
	GoTweenConfig config;
	List<object> starts=new List<object>();

	internal GoTween(object target,float duration,GoTweenConfig config){
		this.target=target;
		this.duration=duration;
		this.config=config;
		foreach(var p in config.properties){
			starts.Add(property(p.Key).GetValue(target));
		}
	}

	PropertyInfo property(string name){
		return target.GetType().GetProperty(name);
	}

	// Moves every property along the ease; true once the tween has ended.
	internal bool advance(float deltaTime){
		elapsed=Math.Min(elapsed+deltaTime,duration);
		float e=ease(config.easeType,duration>0 ? elapsed/duration : 1f);
		for(int i=0;i<starts.Count;i++){
			object value=config.properties[i].Value;
			if(value is Vector3 b){
				Vector3 a=(Vector3)starts[i];
				value=new Vector3(lerp(a.x,b.x,e),lerp(a.y,b.y,e),lerp(a.z,b.z,e));
			}else{
				value=lerp((float)starts[i],(float)value,e);
			}
			property(config.properties[i].Key).SetValue(target,value);
		}
		return elapsed>=duration;
	}

	static float lerp(float a,float b,float e){ return a+(b-a)*e; }

	static float ease(GoEaseType type,float t){
		const float s=1.70158f;
		switch(type){
			case GoEaseType.BackIn: return t*t*((s+1)*t-s);
			case GoEaseType.BackOut: t-=1; return t*t*((s+1)*t+s)+1;
			case GoEaseType.BounceOut:
				if(t<1/2.75f) return 7.5625f*t*t;
				if(t<2/2.75f){ t-=1.5f/2.75f; return 7.5625f*t*t+0.75f; }
				if(t<2.5f/2.75f){ t-=2.25f/2.75f; return 7.5625f*t*t+0.9375f; }
				t-=2.625f/2.75f; return 7.5625f*t*t+0.984375f;
			default: return t;
		}
	}

	internal void complete(){
		if(config.onCompleteHandler!=null) config.onCompleteHandler(this);
	}
}

public static class Go{
	static List<GoTween> tweens=new List<GoTween>();

	public static GoTween to(object target,float duration,GoTweenConfig config){
		GoTween tween=new GoTween(target,duration,config);
		tweens.Add(tween);
		return tween;
	}

	internal static void advance(float deltaTime){
		foreach(GoTween tween in tweens.ToArray()){
			if(tween.advance(deltaTime)){
				tweens.Remove(tween);
				tween.complete();
			}
		}
	}
}
